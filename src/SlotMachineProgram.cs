/*
 * Runs a three-reel slot machine: pulling the lever while idle refreshes the ticket label, decides
 * the outcome at once through the group prize manager, and starts the Luck coroutine, which only
 * reveals that outcome by stopping the reels one after another. Once the third reel stops, the
 * stored result starts one of three follow-up coroutines, NoLuck, FreeGame or Jackpot. These play
 * sounds, raise the public events, show popups and finally unlock the lever. Input handlers and
 * coroutines share a few bool flags (machineRuns, stop, jackPot, runningLights) and the reel UV
 * offsets. Start must run before the first pull, because it binds a command to each prize and
 * subscribes to the lever and stop button. LoadTextures and UnloadTextures manage the machine's
 * materials separately from play.
 */
using UnityEngine;
using ABM;
using Utils;
using System.Collections;
using System.Collections.Generic;
using FootballManagement;
using RL;
using LoadRequest = RL.LoadRequest;
public class SlotMachineProgram : MonoBehaviour
{
    /// <summary>
    /// Atlas used for the double-strike popup icon through doubleStrikeAtlasName.
    /// </summary>
    private const string Atlas_SlotMachine = "SlotMachineAtlas";

    /// <summary>
    /// Events let listeners follow one spin. OnLeverPull fires from the pull handler, OnRolling
    /// when the light loop starts, then OnRollStop with 0, 1 and 2, then OnRolled, then the result
    /// events, and OnIdle once the lever unlocks again.
    /// </summary>
    public event System.Action OnOpen;
    public event System.Action OnClose;
    /// <summary>
    /// Raised only from the Jackpot coroutine, and only when a prize was extracted.
    /// </summary>
    public event System.Action<SlotMachinePrize> OnJackpot;
    public event System.Action OnDoubleStrike;
    public event System.Action OnLose;
    public event System.Action OnIdle;
    public event System.Action OnRolling;
    public event System.Action OnRolled;
    public event System.Action OnStopPressed;
    public event System.Action OnLeverPull;
    public event System.Action<int> OnRollStop;
    /// <summary>
    /// Raised before the prize's command is executed, and before OnJackpot.
    /// </summary>
    public event System.Action<SlotMachinePrize> OnPriceWon;

    /// <summary>
    /// Chosen by WonConfigurator before the reels spin. Luck reads it after the last reel stops to
    /// pick the follow-up coroutine.
    /// </summary>
    public enum KindOfResult
    {
        NoLuck,
        DoubleStrike,
        Jackpot,
    }

    [SerializeField]
    private Lever lever;

    [SerializeField]
    private Button stopButton;

    /// <summary>
    /// Enabled for the whole spin and its result sequence, and disabled again when the machine
    /// returns to idle or is disabled.
    /// </summary>
    [SerializeField]
    private Collider m_colliderDisabler;

    [SerializeField]
    private SlotMachinePrizeManager slotMachinePrizesManager;

    [SerializeField]
    private AudioSet.AudioClipsList audioClip;

    /// <summary>
    /// Reel scrollers, one per reel. Each is enabled while its reel spins; when it stops, SetOffset
    /// snaps it to that reel's result UV.
    /// </summary>
    [SerializeField]
    private SlotSpeedFlow speed1;

    [SerializeField]
    private SlotSpeedFlow speed2;

    [SerializeField]
    private SlotSpeedFlow speed3;

    [SerializeField]
    private UILabel ticketAmountLabel;

    [SerializeField]
    private SlotGroupPrizeManager slotGroupPrizeManager;

    [SerializeField]
    private Renderer frontMaterialRenderer;

    [SerializeField]
    private Renderer roll1MaterialRenderer;

    [SerializeField]
    private Renderer roll2MaterialRenderer;

    [SerializeField]
    private Renderer roll3MaterialRenderer;

    [SerializeField]
    private Renderer leverMaterialRenderer;

    /// <summary>
    /// Range in seconds for the random time each reel keeps spinning, unless the stop button has
    /// been pressed.
    /// </summary>
    public float minSpinSeconds = 1.5f;
    public float maxSpinSeconds = 4.0f;

    /// <summary>
    /// Set by the stop button during a run. While set, each reel configured afterwards waits only
    /// 0.4 seconds. Luck clears it after the third reel.
    /// </summary>
    bool stop;
    /// <summary>
    /// Set by RunningLights during its wait. Luck checks it so that a second light loop is not
    /// started.
    /// </summary>
    bool runningLights;
    bool running1;
    bool running2;
    bool running3;
    /// <summary>
    /// True from the start of Luck until a result coroutine finishes. The lever handler and the
    /// stop button both check it, so a new pull is ignored while this is set.
    /// </summary>
    bool machineRuns;
    /// <summary>
    /// Set for the duration of the Jackpot coroutine. It ends the RunningLights loop and blocks
    /// FreeGame.
    /// </summary>
    bool jackPot;

    /// <summary>
    /// Per-reel wait state, reset by ConfigureRollRolling before each reel. StopCurrentRoll clears
    /// rollRolling to end the current wait early.
    /// </summary>
    bool rollRolling = true;
    float rollRollingTimer = 0.0f;
    float rollRollingThreshold = 4.0f;

    /// <summary>
    /// Texture offsets each reel lands on. Extract fills them by ref, and DisableSlotSpeedFlow
    /// applies them when a reel stops.
    /// </summary>
    Vector2 uvResultRoll1 = Vector2.zero;
    Vector2 uvResultRoll2 = Vector2.zero;
    Vector2 uvResultRoll3 = Vector2.zero;

    string resultRoll1;
    string resultRoll2;
    string resultRoll3;

    /// <summary>
    /// Stored by LoadTextures and invoked by CheckCompleted once all textures are assigned.
    /// </summary>
    System.Action onFinishedLoadCallback;

    /// <summary>
    /// Pauses in seconds between a result's sound or event and its popup or idle state.
    /// </summary>
    const float timeWaitAfterJackpot = 1.5f;
    const float timeWaitAfterDoubleStrike = 1.0f;
    const float timeWaitAfterLose = 0.5f;

    KindOfResult slotResult;
    SlotMachinePrize prize;

    /// <summary>
    /// Lookup keys made from prize names. They are compared with SlotMachinePrize.HashCode and
    /// passed to GetPrizeByHashCode, so each key only matches a prize whose hash was computed from
    /// the same string.
    /// </summary>
    int SlotCreditsPrize1 = "SlotCreditsPrize1".GetHashCode();
    int SlotCreditsPrize5 = "SlotCreditsPrize5".GetHashCode();
    int SlotCreditsPrizeMax = "SlotCreditsPrizeMax".GetHashCode();
    int SlotEnergyDrinkPrize1 = "SlotEnergyDrinkPrize1".GetHashCode();
    int SlotEnergyDrinkPrize3 = "SlotEnergyDrinkPrize3".GetHashCode();
    int SlotGoldPrize1 = "SlotGoldPrize1".GetHashCode();
    int SlotGoldPrize4 = "SlotGoldPrize4".GetHashCode();
    int SlotGoldPrize10 = "SlotGoldPrize10".GetHashCode();
    int SlotIceSpryPrize1 = "SlotIceSpryPrize1".GetHashCode();
    int SlotIceSpryPrize3 = "SlotIceSpryPrize3".GetHashCode();
    int SlotMoneyPrize500 = "SlotMoneyPrize500".GetHashCode();
    int SlotMoneyPrize1500 = "SlotMoneyPrize1500".GetHashCode();
    int SlotMoneyPrize10000 = "SlotMoneyPrize10000".GetHashCode();
    int SlotSkillControlPrize10 = "SlotSkillControlPrize10".GetHashCode();
    int SlotSkillEndurancePrize10 = "SlotSkillEndurancePrize10".GetHashCode();
    int SlotSkillPowerPrize10 = "SlotSkillPowerPrize10".GetHashCode();
    int SlotSkillTechniquePrize10 = "SlotSkillTechniquePrize10".GetHashCode();
    int SlotSkillVisionPrize10 = "SlotSkillVisionPrize10".GetHashCode();
    int SlotStrongestTeamAttack = "SlotStrongestTeamAttack".GetHashCode();
    int SlotStrongestTeamDefense = "SlotStrongestTeamDefense".GetHashCode();
    int SlotStrongestTeamOverall = "SlotStrongestTeamOverall".GetHashCode();
    int SlotOpportunitiesAttack = "SlotOpportunitiesAttack".GetHashCode();
    int SlotOpportunitiesDefense = "SlotOpportunitiesDefense".GetHashCode();
    int SlotOpportunitiesPlay = "SlotOpportunitiesPlay".GetHashCode();
    int SlotCurveshot = "SlotCurveshot".GetHashCode();
    int SlotPowershot = "SlotPowershot".GetHashCode();
    int SlotNextCoachLevelFree = "SlotNextCoachLevelFree".GetHashCode();
    int SlotNextTrainerLevelFree = "SlotNextTrainerLevelFree".GetHashCode();
    int SlotNextMentorLevelFree = "SlotNextMentorLevelFree".GetHashCode();

    [SerializeField]
    private ParticleSystem goldParticle;

    [SerializeField]
    private ParticleSystem moneyParticle;

    [SerializeField]
    private ParticleSystem anyParticle;

    /// <summary>
    /// Switches off all three emitters, then enables exactly one. Money prizes use the money
    /// effect, gold prizes the gold effect, and every other prize the generic one.
    /// </summary>
    void StartParticle(SlotMachinePrize prize)
    {
        goldParticle.enableEmission = false;
        moneyParticle.enableEmission = false;
        anyParticle.enableEmission = false;

        if (prize.HashCode == SlotMoneyPrize500
        || prize.HashCode == SlotMoneyPrize1500
        || prize.HashCode == SlotMoneyPrize10000)
        {
            moneyParticle.enableEmission = true;
        }
        else if (prize.HashCode == SlotGoldPrize1
        || prize.HashCode == SlotGoldPrize4
        || prize.HashCode == SlotGoldPrize10)
        {
            goldParticle.enableEmission = true;
        }
        else
        {
            anyParticle.enableEmission = true;
        }
    }
    /// <summary>
    /// Called when the jackpot popup is dismissed, so the effect lasts until the player closes it.
    /// </summary>
    void StopParticle()
    {
        goldParticle.enableEmission = false;
        moneyParticle.enableEmission = false;
        anyParticle.enableEmission = false;
    }
    /// <summary>
    /// Decides the result before any reel moves. Jackpot means Extract returned a prize. Otherwise,
    /// matching first and second reel offsets give DoubleStrike, and any other pair gives NoLuck.
    /// </summary>
    void WonConfigurator()
    {
        SlotGroupPrize groupPrize = slotGroupPrizeManager.ExtractGroupPrize();
        // Extract also writes the three landing offsets through ref, including when no prize is
        // returned, so the reels always have a position to stop on.
        prize = groupPrize.Extract(ref uvResultRoll1, ref uvResultRoll2, ref uvResultRoll3);
        if (prize != null)
        {
            slotResult = KindOfResult.Jackpot;
        }
        else if (uvResultRoll1 == uvResultRoll2)
        {
            // Reached only when no prize came back. Only reels one and two are compared, so reel
            // three may differ.
            slotResult = KindOfResult.DoubleStrike;
        }
        else
        {
            slotResult = KindOfResult.NoLuck;
        }
    }
    void DisableStatBarContent()
    {
        m_colliderDisabler.enabled = true;
    }

    void EnableStatBarContent()
    {
        m_colliderDisabler.enabled = false;
    }

    /// <summary>
    /// Ignored while a run is in progress. Otherwise it prepares the reels, fixes the outcome and
    /// starts the spin, in that order.
    /// </summary>
    void HandleLeverPulledEvent()
    {
        if (!machineRuns)
        {
            stop = false;
            // Repeat wrapping lets a reel's UV offset scroll past one and wrap around the strip
            // instead of clamping at its edge.
            roll1MaterialRenderer.sharedMaterial.mainTexture.wrapMode = TextureWrapMode.Repeat;
            roll2MaterialRenderer.sharedMaterial.mainTexture.wrapMode = TextureWrapMode.Repeat;
            roll3MaterialRenderer.sharedMaterial.mainTexture.wrapMode = TextureWrapMode.Repeat;
            DisableStatBarContent();
            GameFXManager.Instance.PlaySlotMachineFX("LeverPull");

            // Refreshes the label at the moment of the pull; FreeGame refreshes it again after a
            // double strike.
            UpdateTicketAmount();
            // Must run before Luck starts, because Luck and DisableSlotSpeedFlow read slotResult,
            // prize and the uv offsets this call sets.
            WonConfigurator();
            RaiseOnLeverPull();
            StartCoroutine(Luck());
        }
    }

    /// <summary>
    /// Always plays the button sound. The no-ticket popup appears only when the lever is unlocked,
    /// that is, when no spin or result sequence holds it.
    /// </summary>
    void HandleLeverPulledBreakEvent()
    {
        GameFXManager.Instance.PlaySlotMachineFX("ButtonPress");

        if (!lever.LeverLocked)
        {
            ShowNotEnoughTicketPopUp();
        }
    }

    /// <summary>
    /// Accepted once per run, and only while reels are running. A second press is ignored because
    /// stop stays set until Luck clears it.
    /// </summary>
    void HandleStopButtonPressEvent()
    {
        if (machineRuns && !stop)
        {
            GameFXManager.Instance.PlaySlotMachineFX("ButtonPress");
            stop = true;
            // Ends the current reel's wait on the next check, and stop makes every later reel wait
            // 0.4 seconds. For example, pressing during reel one stops it immediately, and reels
            // two and three follow 0.4 seconds apart.
            StopCurrentRoll();
            RaiseOnStopPressed();
        }
    }

    /// <summary>
    /// The jackpot popup takes its text key, icon and atlas from the prize itself. Dismissing it
    /// runs OnDismissPopup, which also ends the particles.
    /// </summary>
    void HandleOnJackpot(SlotMachinePrize prize)
    {
        ShowIconAndLabelPopup(prize.descriptionKey, "Jackpot", prize.atlasIcon, prize.atlasName, OnDismissPopup, null);
    }

    /// <summary>
    /// Pass-through overload for callers that supply their own keys and callbacks.
    /// </summary>
    void HandleOnJackpot(string i_descriptionKey, string i_titleKey, string i_atlasIcon, string i_atlasName,  System.Action i_yesCallback, System.Action i_noCallback)
    {
        ShowIconAndLabelPopup(i_descriptionKey, i_titleKey, i_atlasIcon, i_atlasName, i_yesCallback, i_noCallback);
    }

    string doubleStrikeIconName = "double_strike";
    string doubleStrikeAtlasName = Atlas_SlotMachine;

    /// <summary>
    /// Shows only an OK button, because the no callback is null.
    /// </summary>
    void HandleOnDoubleStrike()
    {
        ShowIconAndLabelPopup("DoubleStrike", "DoubleStrikeTitle", doubleStrikeIconName, doubleStrikeAtlasName, OnDismissPopup, null);
    }

    /// <summary>
    /// Registers the slot machine's audio clips before any handler plays a slot-machine effect.
    /// </summary>
    void Awake()
    {
        GameFXManager.LoadSlotMachine(audioClip);
    }

    /// <summary>
    /// Asset names. ResourceLoaded matches each loaded object's name against them to pick the
    /// material slot.
    /// </summary>
    const string Leva_lookup_BRDFTex = "Leva_lookup_BRDFTex";
    const string leva_normal = "leva_normal";
    const string leva_slot = "leva_slot";
    const string slot_front = "slot-front";
    const string doubleStrikeIcon = "SalesTicket";
    const string mainTexName = "_MainTex";
    /// <summary>
    /// Must equal the number of requests in LoadTextures, or the finished callback never fires or
    /// fires early.
    /// </summary>
    const int textureCount = 4;

    /// <summary>
    /// Number of textures assigned so far in the current load, reset to zero by UnloadTextures.
    /// </summary>
    int currentTextureCount;

    /// <summary>
    /// Asynchronous completion path: routes the texture to the lever or front material by its name,
    /// then counts it. An unmatched name is still counted.
    /// </summary>
    private void ResourceLoaded(Object obj)
    {
        Texture2D tex = obj as Texture2D;
        switch (obj.name)
        {
            case Leva_lookup_BRDFTex:
                leverMaterialRenderer.sharedMaterial.SetTexture("_LookUpTex", tex);
                break;
            case leva_normal:
                leverMaterialRenderer.sharedMaterial.SetTexture("_TangentTex", tex);
                break;
            case leva_slot:
                leverMaterialRenderer.sharedMaterial.mainTexture = tex;
                break;
            case slot_front:
                frontMaterialRenderer.sharedMaterial.mainTexture = tex;
                break;
        }

        CheckCompleted();
    }

    /// <summary>
    /// Invokes the stored callback exactly when the fourth texture is counted. Each request counts
    /// through either this callback or the AlreadyLoaded branch.
    /// </summary>
    private void CheckCompleted()
    {
        if (++currentTextureCount == textureCount)
            onFinishedLoadCallback();
    }

    /// <summary>
    /// Sends four requests. For each one, the texture arrives later through ResourceLoaded, or, if
    /// the loader reports it as already loaded, it is fetched and assigned at once. Either path
    /// calls CheckCompleted, so the callback runs after all four regardless of the mix.
    /// </summary>
    public void LoadTextures(System.Action onFinished)
    {
        onFinishedLoadCallback = onFinished;

        //Leverage textures
        LoadRequest request = ResourceLoaderUtils.BuildResourceRequest(Leva_lookup_BRDFTex, typeof(Texture2D),
                                    AssetBundlesIds.TextureAtlas,
                                    true,
                                    ResourceLoaded);
        ResourceLoader.LoadError error = ResourceLoader.Instance.Load(request);

        // An already loaded texture gets no callback, so it is fetched by uid and counted here.
        if (error == ResourceLoader.LoadError.AlreadyLoaded)
        {
            leverMaterialRenderer.sharedMaterial.SetTexture("_LookUpTex",
                (Texture)ResourceLoader.Instance.GetResourceByUid(request.ResourceUid));
            CheckCompleted();
        }

        request = ResourceLoaderUtils.BuildResourceRequest(leva_normal, typeof(Texture2D),
                                    AssetBundlesIds.TextureAtlas,
                                    true,
                                    ResourceLoaded);
        error = ResourceLoader.Instance.Load(request);

        if (error == ResourceLoader.LoadError.AlreadyLoaded)
        {
            leverMaterialRenderer.sharedMaterial.SetTexture("_TangentTex",
                (Texture)ResourceLoader.Instance.GetResourceByUid(request.ResourceUid));
            CheckCompleted();
        }

        request = ResourceLoaderUtils.BuildResourceRequest(leva_slot, typeof(Texture2D),
                                    AssetBundlesIds.TextureAtlas,
                                    true,
                                    ResourceLoaded);
        error = ResourceLoader.Instance.Load(request);

        if (error == ResourceLoader.LoadError.AlreadyLoaded)
        {
            leverMaterialRenderer.sharedMaterial.mainTexture =
                ResourceLoader.Instance.GetResourceByUid(request.ResourceUid) as Texture;
            CheckCompleted();
        }

        request = ResourceLoaderUtils.BuildResourceRequest(slot_front, typeof(Texture2D),
                                    AssetBundlesIds.TextureAtlas,
                                    true,
                                    ResourceLoaded);
        error = ResourceLoader.Instance.Load(request);



        if (error == ResourceLoader.LoadError.AlreadyLoaded)
        {
            frontMaterialRenderer.sharedMaterial.mainTexture =
                ResourceLoader.Instance.GetResourceByUid(request.ResourceUid) as Texture;
            CheckCompleted();
        }
    }

    /// <summary>
    /// All three reels share one texture, set directly on their shared materials.
    /// </summary>
    public void SetRollsTextures(Texture2D tex)
    {
        roll1MaterialRenderer.sharedMaterial.mainTexture = tex;
        roll2MaterialRenderer.sharedMaterial.mainTexture = tex;
        roll3MaterialRenderer.sharedMaterial.mainTexture = tex;
    }

    /// <summary>
    /// Clears every texture slot that LoadTextures and SetRollsTextures filled, then releases the
    /// four loaded textures. The counter is reset so that a later LoadTextures counts from zero
    /// again.
    /// </summary>
    public void UnloadTextures()
    {
        roll1MaterialRenderer.sharedMaterial.mainTexture = null;
        roll2MaterialRenderer.sharedMaterial.mainTexture = null;
        roll3MaterialRenderer.sharedMaterial.mainTexture = null;

        leverMaterialRenderer.sharedMaterial.SetTexture("_LookUpTex", null);
        leverMaterialRenderer.sharedMaterial.SetTexture("_TangentTex", null);
        leverMaterialRenderer.sharedMaterial.mainTexture = null;
        frontMaterialRenderer.sharedMaterial.mainTexture = null;

        //Unload atlas
        ResourceLoader.Instance.Unload(ResourceLoaderUtils.GetResourceUid(Leva_lookup_BRDFTex, AssetBundlesIds.TextureAtlas), typeof(Texture2D));
        ResourceLoader.Instance.Unload(ResourceLoaderUtils.GetResourceUid(leva_normal, AssetBundlesIds.TextureAtlas), typeof(Texture2D));
        ResourceLoader.Instance.Unload(ResourceLoaderUtils.GetResourceUid(leva_slot, AssetBundlesIds.TextureAtlas), typeof(Texture2D));
        ResourceLoader.Instance.Unload(ResourceLoaderUtils.GetResourceUid(slot_front, AssetBundlesIds.TextureAtlas), typeof(Texture2D));

        currentTextureCount = 0;
    }

    /// <summary>
    /// Releases the audio set and detaches the handlers added in Start, so the lever and button
    /// stop calling into this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        GameFXManager.UnLoadSlotMachine();

        onFinishedLoadCallback = null;
        lever.LeverPulledEvent -= HandleLeverPulledEvent;
        lever.LeverPulledBreakEvent -= HandleLeverPulledBreakEvent;
        stopButton.ButtonPressEvent -= HandleStopButtonPressEvent;

    }

    /// <summary>
    /// Gives each prize a command whose Amount is copied from the prize. Inventory prizes use
    /// SetInventoryCommand; gold, energy drink, ice spray, credits and money prizes each get a
    /// dedicated command type. GetPrizeByHashCode is dereferenced directly, so every listed hash
    /// needs a matching prize.
    /// </summary>
    void SetCommands()
    {
        SlotMachinePrize prize = null;
        SetInventoryCommand(SlotSkillControlPrize10, "SkillControl10");
        SetInventoryCommand(SlotSkillEndurancePrize10, "SkillEndurance10");
        SetInventoryCommand(SlotSkillPowerPrize10, "SkillPower10");
        SetInventoryCommand(SlotSkillTechniquePrize10, "SkillTechnique10");
        SetInventoryCommand(SlotSkillVisionPrize10, "SkillVision10");
        SetInventoryCommand(SlotStrongestTeamAttack, "StrongestTeamAttack");
        SetInventoryCommand(SlotStrongestTeamDefense, "StrongestTeamDefense");
        SetInventoryCommand(SlotStrongestTeamOverall, "StrongestTeamOverall");
        SetInventoryCommand(SlotOpportunitiesAttack, "OpportunitiesAttack");
        SetInventoryCommand(SlotOpportunitiesDefense, "OpportunitiesDefense");
        SetInventoryCommand(SlotOpportunitiesPlay, "OpportunitiesPlay");
        SetInventoryCommand(SlotCurveshot, "techniqueFeat");
        SetInventoryCommand(SlotPowershot, "powerFeat");

        PrizeCommandParam param1 = new PrizeCommandParam();
        SlotGoldPrizeCommand command1 = new SlotGoldPrizeCommand();

        PrizeCommandParam param2 = new PrizeCommandParam();
        SlotGoldPrizeCommand command2 = new SlotGoldPrizeCommand();

        PrizeCommandParam param3 = new PrizeCommandParam();
        SlotGoldPrizeCommand command3 = new SlotGoldPrizeCommand();

        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotGoldPrize1);
        param1.Amount = prize.amount;
        command1.SetParam(param1);
        prize.SetCommand(command1);


        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotGoldPrize4);
        param2.Amount = prize.amount;
        command2.SetParam(param2);
        prize.SetCommand(command2);


        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotGoldPrize10);
        param3.Amount = prize.amount;
        command3.SetParam(param3);
        prize.SetCommand(command3);



        SlotEnergyDrinkPrizeCommandParam param4 = new SlotEnergyDrinkPrizeCommandParam();
        SlotEnergyDrinkPrizeCommand command4 = new SlotEnergyDrinkPrizeCommand();

        SlotEnergyDrinkPrizeCommandParam param5 = new SlotEnergyDrinkPrizeCommandParam();
        SlotEnergyDrinkPrizeCommand command5 = new SlotEnergyDrinkPrizeCommand();

        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotEnergyDrinkPrize1);
        param4.Amount = prize.amount;
        command4.SetParam(param4);
        prize.SetCommand(command4);


        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotEnergyDrinkPrize3);
        param5.Amount = prize.amount;
        command5.SetParam(param5);
        prize.SetCommand(command5);


        SlotIceSpryPrizeCommandParam param6 = new SlotIceSpryPrizeCommandParam();
        SlotIceSpryPrizeCommand command6 = new SlotIceSpryPrizeCommand();

        SlotIceSpryPrizeCommandParam param7 = new SlotIceSpryPrizeCommandParam();
        SlotIceSpryPrizeCommand command7 = new SlotIceSpryPrizeCommand();

        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotIceSpryPrize1);
        param6.Amount = prize.amount;
        command6.SetParam(param6);
        prize.SetCommand(command6);


        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotIceSpryPrize3);
        param7.Amount = prize.amount;
        command7.SetParam(param7);
        prize.SetCommand(command7);

        PrizeCommandParam param8 = new PrizeCommandParam();
        SlotCreditsPrizeCommand command8 = new SlotCreditsPrizeCommand();

        PrizeCommandParam param9 = new PrizeCommandParam();
        SlotCreditsPrizeCommand command9 = new SlotCreditsPrizeCommand();

        PrizeCommandParam param10 = new PrizeCommandParam();
        SlotCreditsPrizeCommand command10 = new SlotCreditsPrizeCommand();

        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotCreditsPrizeMax);
        param8.Amount = prize.amount;
        command8.SetParam(param8);
        prize.SetCommand(command8);

        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotCreditsPrize1);
        param9.Amount = prize.amount;
        command9.SetParam(param9);
        prize.SetCommand(command9);


        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotCreditsPrize5);
        param10.Amount = prize.amount;
        command10.SetParam(param10);
        prize.SetCommand(command10);

        PrizeCommandParam param11 = new PrizeCommandParam();
        SlotMoneyPrizeCommand command11 = new SlotMoneyPrizeCommand();

        PrizeCommandParam param12 = new PrizeCommandParam();
        SlotMoneyPrizeCommand command12 = new SlotMoneyPrizeCommand();

        PrizeCommandParam param13 = new PrizeCommandParam();
        SlotMoneyPrizeCommand command13 = new SlotMoneyPrizeCommand();


        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotMoneyPrize500);
        param11.Amount = prize.amount;
        command11.SetParam(param11);
        prize.SetCommand(command11);


        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotMoneyPrize1500);
        param12.Amount = prize.amount;
        command12.SetParam(param12);
        prize.SetCommand(command12);


        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotMoneyPrize10000);
        param13.Amount = prize.amount;
        command13.SetParam(param13);
        prize.SetCommand(command13);

        SlotNextSkillLevelFreeCommandParam slotTrainerFreeparam = new SlotNextSkillLevelFreeCommandParam();
        SlotNextSkillLevelFreeCommand slotTrainerFreeCommand = new SlotNextSkillLevelFreeCommand();

        SlotNextSkillLevelFreeCommandParam slotCoachFreeparam = new SlotNextSkillLevelFreeCommandParam();
        SlotNextSkillLevelFreeCommand slotCoachFreeCommand = new SlotNextSkillLevelFreeCommand();

        SlotNextSkillLevelFreeCommandParam slotMentorFreeparam = new SlotNextSkillLevelFreeCommandParam();
        SlotNextSkillLevelFreeCommand slotMentorFreeCommand = new SlotNextSkillLevelFreeCommand();

        // The three staff prizes share one command type and differ only in the StaffType carried
        // in their parameter.
        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotNextCoachLevelFree);
        slotCoachFreeparam.Amount = prize.amount;
        slotCoachFreeparam.KindOfStaff = Staff.StaffType.PersonalCoach;
        slotTrainerFreeCommand.SetParam(slotCoachFreeparam);
        prize.SetCommand(slotTrainerFreeCommand);

        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotNextTrainerLevelFree);
        slotTrainerFreeparam.Amount = prize.amount;
        slotTrainerFreeparam.KindOfStaff = Staff.StaffType.PersonalTrainer;
        slotCoachFreeCommand.SetParam(slotTrainerFreeparam);
        prize.SetCommand(slotCoachFreeCommand);

        prize = slotMachinePrizesManager.GetPrizeByHashCode(SlotNextMentorLevelFree);
        slotMentorFreeparam.Amount = prize.amount;
        slotMentorFreeparam.KindOfStaff = Staff.StaffType.Mentor;
        slotMentorFreeCommand.SetParam(slotMentorFreeparam);
        prize.SetCommand(slotMentorFreeCommand);
    }

    /// <summary>
    /// Builds an inventory command that grants the prize amount of the named inventory item, and
    /// attaches it to the prize found by hash.
    /// </summary>
    void SetInventoryCommand(int i_prizeHashCode, string i_inventoryItemID)
    {
        SlotInventoryPrizeCommandParam param = new SlotInventoryPrizeCommandParam();
        SlotInventoryPrizeCommand command = new SlotInventoryPrizeCommand();

        SlotMachinePrize prize = slotMachinePrizesManager.GetPrizeByHashCode(i_prizeHashCode);
        param.Amount = prize.amount;
        param.inventoryItemName = i_inventoryItemID;
        command.SetParam(param);
        prize.SetCommand(command);
    }

    /// <summary>
    /// Group prizes are initialised before commands are bound, and both happen before the handlers
    /// are attached, so no pull can arrive before the prizes are ready. All three reels and effects
    /// start off.
    /// </summary>
    void Start()
    {
        slotGroupPrizeManager.Init();
        SetCommands();
        lever.LeverPulledEvent += HandleLeverPulledEvent;
        lever.LeverPulledBreakEvent += HandleLeverPulledBreakEvent;
        stopButton.ButtonPressEvent += HandleStopButtonPressEvent;
        speed1.enabled = false;
        speed2.enabled = false;
        speed3.enabled = false;
        m_colliderDisabler.enabled = false;

        goldParticle.enableEmission = false;
        moneyParticle.enableEmission = false;
        anyParticle.enableEmission = false;
    }

    /// <summary>
    /// Reads the current count of the event ticket consumable and writes it to the label.
    /// </summary>
    void UpdateTicketAmount()
    {
        ConsumableData consumableData = GameLogic.GameInfo.GetConsumable("eventTicket".GetHashCode());
        int ticketCount = GameLogic.GameInfo.GetNumConsumable(consumableData);
        ticketAmountLabel.text = ticketCount.ToString();
    }

    /// <summary>
    /// Each time the machine is shown, it refreshes the ticket label and announces itself as open
    /// and idle.
    /// </summary>
    private void OnEnable()
    {
        UpdateTicketAmount();

        RaiseOnOpen();
        RaiseOnIdle();
    }

    /// <summary>
    /// Stops any spin or result coroutine in progress and resets the flags, lever lock and
    /// collider, so that a reopened machine starts idle. The reel running flags and scrollers are
    /// not reset here.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
        stop = false;
        runningLights = false;
        jackPot = false;
        machineRuns = false;
        lever.LeverLocked = false;
        EnableStatBarContent();
        RaiseOnClose();
    }

    /// <summary>
    /// The threshold is either random within the serialized range or 0.4 seconds once stop is set.
    /// For example, with the defaults each reel spins between 1.5 and 4 seconds.
    /// </summary>
    void ConfigureRollRolling()
    {
        rollRolling = true;
        rollRollingTimer = 0.0f;
        rollRollingThreshold = stop ? 0.4f : Random.Range(minSpinSeconds, maxSpinSeconds);
    }

    /// <summary>
    /// Adds the frame time first, then ends the wait when StopCurrentRoll cleared the flag or the
    /// threshold is passed. For example, with a threshold of 0.4 and frames of 0.1 s, it returns
    /// false on the fifth call, when the timer reaches 0.5. The timer is reset on exit.
    /// </summary>
    bool ContinueRollRolling()
    {
        rollRollingTimer += Time.deltaTime;

        if (!rollRolling || rollRollingTimer > rollRollingThreshold)
        {
            rollRollingTimer = 0.0f;
            return false;
        }

        return true;
    }

    void StopCurrentRoll()
    {
        rollRolling = false;
    }

    /// <summary>
    /// Stops reel 0, 1 or 2 only if it is still running, plays the stop sound, and snaps it to its
    /// result offset. Any other index does nothing.
    /// </summary>
    void DisableSlotSpeedFlow(int index)
    {
        switch (index)
        {
            case 0:
                if (running1)
                {
                    GameFXManager.Instance.PlaySlotMachineFX("RollStop");
                    speed1.enabled = false;
                    running1 = false;
                    speed1.SetOffset(uvResultRoll1);
                }
                break;
            case 1:
                if (running2)
                {
                    GameFXManager.Instance.PlaySlotMachineFX("RollStop");
                    speed2.enabled = false;
                    running2 = false;
                    speed2.SetOffset(uvResultRoll2);
                }
                break;
            case 2:
                if (running3)
                {
                    GameFXManager.Instance.PlaySlotMachineFX("RollStop");
                    speed3.enabled = false;
                    running3 = false;
                    speed3.SetOffset(uvResultRoll3);
                }
                break;
        }
    }

    /// <summary>
    /// Locks the lever and marks the run before spinning all three reels. Each reel then waits its
    /// own configured time; a stop press during one reel's wait shortens that reel and every later
    /// one. Results are handled only after the third reel stops.
    /// </summary>
    IEnumerator Luck()
    {
        lever.LeverLocked = true;
        machineRuns = true;

        if (!runningLights)
        {
            // Started by name, so Jackpot can later stop it by the same name.
            StartCoroutine("RunningLights");
        }

        running1 = true;
        running2 = true;
        running3 = true;

        speed1.enabled = true;
        speed2.enabled = true;
        speed3.enabled = true;

        ConfigureRollRolling();
        while (ContinueRollRolling())
        {
            yield return null;
        }
        DisableSlotSpeedFlow(0);
        RaiseOnRollStop(0);

        ConfigureRollRolling();
        while (ContinueRollRolling())
        {
            yield return null;
        }
        DisableSlotSpeedFlow(1);
        RaiseOnRollStop(1);

        ConfigureRollRolling();
        while (ContinueRollRolling())
        {
            yield return null;
        }
        DisableSlotSpeedFlow(2);
        RaiseOnRollStop(2);

        // Clears stop so that the next run spins normally.
        stop = false;

        RaiseOnRolled();

        switch (slotResult)
        {
            case KindOfResult.NoLuck:
                StartCoroutine("NoLuck");
                break;
            case KindOfResult.DoubleStrike:
                StartCoroutine("FreeGame");
                break;
            case KindOfResult.Jackpot:
                // Re-asserts the locked state until the Jackpot coroutine finishes and releases
                // it.
                machineRuns = true;
                lever.LeverLocked = true;
                StartCoroutine("Jackpot");
                break;
        }
    }

    /// <summary>
    /// Halts the light loop, then, if there is a prize, announces it, runs its command, starts its
    /// particles, and shows the popup after 1.5 seconds. A further 1.5-second wait follows before
    /// the machine is unlocked, so the lever stays locked for 3 seconds with a prize, or 1.5
    /// without one.
    /// </summary>
    IEnumerator Jackpot()
    {
        jackPot = true;

        StopCoroutine("RunningLights");
        runningLights = false;

        if (prize != null)
        {
            if (OnPriceWon != null)
            {
                OnPriceWon(prize);
            }
            prize.Execute();
            StartParticle(prize);
            GameFXManager.Instance.PlaySlotMachineFX("Win");
            RaiseOnJackpot(prize);
            yield return new WaitForSeconds(timeWaitAfterJackpot);
            HandleOnJackpot(prize);
        }
        yield return new WaitForSeconds(timeWaitAfterJackpot);
        RaiseOnIdle();
        jackPot = false;
        machineRuns = false;
        lever.LeverLocked = false;
        EnableStatBarContent();
    }

    /// <summary>
    /// Runs only when no jackpot sequence is active. It sets FreePull on the lever, then shows the
    /// double-strike popup after 1 second and returns to idle 1.5 seconds later.
    /// </summary>
    IEnumerator FreeGame()
    {
        if (!jackPot)
        {
            lever.FreePull = true;

            GameFXManager.Instance.PlaySlotMachineFX("FreeGame");
            
            RaiseOnDoubleStrike();
            yield return new WaitForSeconds(timeWaitAfterDoubleStrike);
            HandleOnDoubleStrike();

            yield return new WaitForSeconds(timeWaitAfterJackpot);
            RaiseOnIdle();
            machineRuns = false;

            lever.LeverLocked = false;
            // Refreshes the label after the free pull has been granted.
            UpdateTicketAmount();
            EnableStatBarContent();
        }
    }

    /// <summary>
    /// Plays the losing sound and returns the machine to idle after half a second.
    /// </summary>
    IEnumerator NoLuck()
    {
        GameFXManager.Instance.PlaySlotMachineFX("Lose");
        
        RaiseOnLose();
        yield return new WaitForSeconds(timeWaitAfterLose);
        RaiseOnIdle();
        machineRuns = false;

        lever.LeverLocked = false;

        EnableStatBarContent();
    }

    /// <summary>
    /// Raises OnRolling once, then loops in 0.3-second steps while the machine runs and no jackpot
    /// is active. runningLights reads true during each wait and false after the loop ends.
    /// </summary>
    IEnumerator RunningLights()
    {
        RaiseOnRolling();
        while (!jackPot && machineRuns)
        {
            runningLights = true;

            yield return new WaitForSeconds(0.3f);
            runningLights = false;
        }
    }

    /// <summary>
    /// Each Raise helper invokes its event only when it has subscribers, so a missing listener is
    /// not an error.
    /// </summary>
    void RaiseOnOpen()
    {
        if (OnOpen != null)
        {
            OnOpen();
        }
    }

    void RaiseOnClose()
    {
        if (OnClose != null)
        {
            OnClose();
        }
    }

    void RaiseOnJackpot(SlotMachinePrize prize)
    {
        if (OnJackpot != null)
        {
            OnJackpot(prize);
        }
    }

    void RaiseOnDoubleStrike()
    {
        if (OnDoubleStrike != null)
        {
            OnDoubleStrike();
        }
    }

    void RaiseOnLose()
    {
        if (OnLose != null)
        {
            OnLose();
        }
    }

    void RaiseOnIdle()
    {
        if (OnIdle != null)
        {
            OnIdle();
        }
    }

    void RaiseOnRolling()
    {
        if (OnRolling != null)
        {
            OnRolling();
        }
    }

    void RaiseOnStopPressed()
    {
        if(OnStopPressed != null)
        {
            OnStopPressed();
        }
    }

    void RaiseOnLeverPull()
    {
        if(OnLeverPull != null)
        {
            OnLeverPull();
        }
    }

    void RaiseOnRollStop(int rollIndex)
    {
        if(OnRollStop != null)
        {
            OnRollStop(rollIndex);
        }
    }

    void RaiseOnRolled()
    {
        if (OnRolled != null)
        {
            OnRolled();
        }
    }

    /// <summary>
    /// Offers to open the ticket shop. Yes goes to the shop, and no only dismisses the popup.
    /// </summary>
    private void ShowNotEnoughTicketPopUp()
    {
        UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(),
                                  new UIMenu.PopupMessageChooseParam()
                                  {
                                      message = LanguageLabelManager.Instance().GetText("notEnoughTicketPopUp"),
                                      iconName = "character_shopowner",
                                      labelName = LanguageLabelManager.Instance().GetText("character_shopowner"),
                                      yesEnabled = true,
                                      noEnabled = true,
                                      callBackYes =  OnGoToTicketShop,
                                      callBackNo = OnDismissPopup,
                                      yesLabel = LanguageLabelManager.Instance().GetText("OkMessage"),
                                  });
    }

    /// <summary>
    /// Empty or null keys become empty strings instead of being looked up. A button is shown only
    /// when its callback is non-null.
    /// </summary>
    private void ShowIconAndLabelPopup(string messageKey, string labelNameKey, string atlasSprite, string atlasName, System.Action onYes,System.Action onNo)
    {
        UIController.Menu.ShowPopup("SlotMachinePopupContentChooseWithIcon".GetHashCode(),
                                     new UIMenu.PopupMessageChooseParam()
                                     {
                                         message = string.IsNullOrEmpty(messageKey) ? string.Empty : LanguageLabelManager.Instance().GetText(messageKey),
                                         atlasName = string.IsNullOrEmpty(atlasName) ? string.Empty : atlasName,
                                         iconName = string.IsNullOrEmpty(atlasSprite) ? string.Empty : atlasSprite,
                                         labelName = string.IsNullOrEmpty(labelNameKey) ? string.Empty : LanguageLabelManager.Instance().GetText(labelNameKey),
                                         yesEnabled = onYes != null,
                                         noEnabled = onNo != null,
                                         callBackYes = onYes,
                                         callBackNo = onNo,
                                         yesLabel = LanguageLabelManager.Instance().GetText("OkMessage"),
                                     });
    }

    /// <summary>
    /// Also turns off the jackpot particles, so the effect ends when the popup closes.
    /// </summary>
    private void OnDismissPopup()
    {
        GameFXManager.Instance.PlayButtonClick();
        StopParticle();
    }

    /// <summary>
    /// Sets the shop to open on the ticket page, then shows the shop configuration with that
    /// content.
    /// </summary>
    public void OnGoToTicketShop()
    {
        GameFXManager.Instance.PlayButtonClick();

        UIMenu.NavBarContentShop shopContent = UIController.Menu.GetMenuContent<UIMenu.NavBarContentShop>("NavBarContentShop".GetHashCode());
        shopContent.SetInitialPageToShowWithContentId("TicketShopMenuContent");

        UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfContinueMenuShopItems,
                                                    new int[] { "TicketShopMenuContent".GetHashCode() });
    }

}
