/*
 * Shows the main player's energy as a slider and an optional numeric label, and registers an
 * indicator for the energy-bar page of the tutorial commentary event when that event exists.
 * Activation reads the player data, sets the slider, subscribes to the player's energy updates and
 * to drink presses, then refreshes the label. Deactivation and Dealloc remove those subscriptions.
 * Both handlers use the cached player data, so they work only after Init has set it.
 */
using UnityEngine;
using UIMenu;
using LifeEvents;

public class NavBarContentSharedBG : IMenuContent
{
    protected FootballManagement.PlayerData currPlayerData;

    [SerializeField]
    protected UISliderAnimation energySlider;

    [SerializeField]
    private UILabel inGameEnergyLabel;
	[SerializeField]
	private Transform indicatorTransf;

    public UISliderAnimation SliderAnimation
    {
        get
        {
            return energySlider;
        }
    }

    protected override void InternalUnLoadTexture()
    {
		AtlasLoader.UnloadContent("NavBarContentSharedBg");
    }

    protected override void InternalLoadTexture()
    {
        AtlasLoader.LoadContent("NavBarContentSharedBg", OnTextureLoadRequestCompleted);
    }
	
    protected override void InternalInitialize()
    {
		// GetEventById may return another type or nothing; the as-cast gives null in either case,
		// and the indicator is then skipped.
		EventTutorialCommentary tutorial =  LifeEvents.LifeEventsManager.Instance.GetEventById("EventTutorialCommentary") as EventTutorialCommentary;
		if (tutorial != null)
		{
			IndicatorInfo indicator1 = new IndicatorInfo(indicatorTransf);
			tutorial.AddOrReplaceIndicator(indicator1, LifeEvents.EventTutorialCommentary.PageIdx.EnergyBar);
		}
    }

    protected override void InternalActivate()
    {
        gameObject.SetActive(true);
        Init();
        UpdateUI();
    }
	
    protected override void InternalDeactivate()
    {
		gameObject.SetActive(false);
        UnSubscribeEvents();
    }

    protected override void RegisterMenuContentId()
    {
        if (contentIdName == string.Empty)
        {
            contentIdName = "NavBarContentSharedBg";
        }
        // An empty name falls back to the class default; the id is that name's hash, so a lookup
        // by the same string's hash finds this content.
        contentId = contentIdName.GetHashCode();
    }

    #region energy

    /// <summary>
    /// Init Energy
    /// </summary>
    private void Init()
    {
        currPlayerData = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data;
        // Energy is divided by 100 to fit the slider's 0–1 range: 75 energy gives 0.75.
        energySlider.ValueNow = currPlayerData.Stats.energy / 100f;
        SubscribeEvents();
    }

    /// <summary>
    /// Unsubscribe all events
    /// </summary>
    private void UnSubscribeEvents()
    {
        // Deactivation can run before any activation, while the cached player data is still null.
        // The drink event is static, and removing a handler that was never added does nothing.
        if (currPlayerData != null)
        {
            currPlayerData.OnEnergyUpdate -= OnEnergyUpdate;
        }
        UIMenu.InGameItem.OnDrinkPressed -= OnDrinkUpdate;
    }

    /// <summary>
    /// Register all events
    /// </summary>
    protected void SubscribeEvents()
    {        
        currPlayerData.OnEnergyUpdate += OnEnergyUpdate;
        UIMenu.InGameItem.OnDrinkPressed += OnDrinkUpdate;
    }

    /// <summary>
    /// when energy is updated
    /// </summary>
    protected virtual void OnDrinkUpdate()
    {
        energySlider.ValueNow = currPlayerData.Stats.energy / 100f;

        UpdateUI();
    }

    /// <summary>
    /// when energy is updated
    /// </summary>
    protected virtual void OnEnergyUpdate()
    {
        float value = currPlayerData.Stats.energy / 100f;
		energySlider.Value = value;

        // The epsilon checks treat values within rounding of 0 or 1 as empty or full; 0.5 plays
        // neither sound.
        if (value < MATH_CONSTANT.FLOAT_EPSILON)
        {
            GameFXManager.Instance.Play("energyBarEmpty");
        }
        else if (1f - value < MATH_CONSTANT.FLOAT_EPSILON)
        {
            GameFXManager.Instance.Play("energyBarFull1");
        }

        UpdateUI();
    }

    /// <summary>
    /// Configuration Ui Energy
    /// </summary>
    protected void UpdateUI()
    {        
        if (inGameEnergyLabel != null)
        {
            // The cast truncates, so 57.9 energy shows as 57.
            int energy = (int)currPlayerData.Stats.energy;
            inGameEnergyLabel.text = energy.ToString();
        }
    }

    private void OnDestroy()
    {
    }

    #endregion

    public override void Dealloc()
    {
        UnSubscribeEvents();
        base.Dealloc();
    }
}
