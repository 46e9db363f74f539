/*
 * Runs the kick minigame during a match. Init arms MinigameManager: it slows time according to
 * difficulty and subscribes to failure events. PerformMinigame then picks a BaseMinigame asset by
 * player level and lets it move and push the ball. While enabled, Update measures real time to
 * fail the kick when the ball leaves view or the timeout passes, and runs an optional focus mode
 * that slows time further while draining player energy. The applied world force leaves through
 * minigameEndCallback; failures go out as GameEvent.Failure.
 */
using Minigame;
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Asset for one kick variant. In minigameParam, positions, forces and spin are parallel lists read
/// with the same index, one entry per sub-variant. Their values are given in the main camera's
/// local axes.
/// </summary>
public class BaseMinigame : ScriptableObject
{
    public string id;
    public string cameraID;
	public MinigameParam minigameParam;

    /// <summary>
    /// Starts at -1 so that the first draw accepts any index.
    /// </summary>
    private int lastSelectedSubMinigame = -1;

    public static BaseMinigame Create()
    {
        return CreateInstance<BaseMinigame>();
    }

    /// <summary>
    /// Picks a sub-variant that differs from the previous one when possible, offsets the ball and
    /// starts its force system, then reports the world force to endCallback even when it is zero.
    /// positions must not be empty, and forces and spin need an entry for every index that can be
    /// drawn.
    /// </summary>
    public virtual void PerformMinigame(Action<Vector3> endCallback)
    {
        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        GameObject stadiumGraphics = MatchResourcesManager.Instance.GetObjectByID("Stadium");
        BallForcesSystem ballForcesSystem = ball.GetComponent<BallForcesSystem>();

        int selectedIndex = 0;

        int max = 0;
        // Redraws until the index differs from the last one, for at most positions.Count draws.
        // With a single entry, the one draw gives 0 and it is reused. With three entries and last
        // index 1, up to three draws try to avoid 1, and the final draw is kept either way.
        do
        {
            selectedIndex = UnityEngine.Random.Range(0, minigameParam.positions.Count);
            if (selectedIndex != lastSelectedSubMinigame)
            {
                break;
            }
        }
        while (++max < minigameParam.positions.Count);
        lastSelectedSubMinigame = selectedIndex;
        
        Vector3 positionChange = minigameParam.positions[selectedIndex];
        Vector3 forceChange = minigameParam.forces[selectedIndex];
        Vector2 spin = new Vector2();
        // Spin is read only when the position changes. A zero offset leaves the ball in place and
        // kicks it without spin.
        if (positionChange != Vector3.zero)
        {
            ball.transform.position += Camera.main.transform.TransformDirection(positionChange); 
            spin = minigameParam.spin[selectedIndex];
       }

		MatchResourcesManager.Instance.ReleaseObject (stadiumGraphics);
		MatchResourcesManager.Instance.ReleaseObject (ball);

        // Converts the force from camera axes to world space. For example, (0,0,10) pushes 10
        // units along the camera's forward direction. A zero force starts nothing but is still
        // reported.
        Vector3 forceToApply = Camera.main.transform.TransformDirection(forceChange);
        if (forceToApply != Vector3.zero)
        {
            ballForcesSystem.StopSystem();
            ballForcesSystem.StartSystem(forceToApply, spin,Vector3.zero);
        }

        endCallback.Invoke(forceToApply);
    }

    void OnDestroy()
    {
    }	
}

/// <summary>
/// Behaves like the base minigame, except that the ball mesh is switched visible before the kick.
/// </summary>
public class ControlMinigame : BaseMinigame
{
    public static new ControlMinigame Create()
    {
        return CreateInstance<ControlMinigame>();
    }

    public override void PerformMinigame(Action<Vector3> endCallback)
    {
        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        ball.renderer.enabled = true;
		MatchResourcesManager.Instance.ReleaseObject (ball);



        base.PerformMinigame(endCallback);
    }
}

public class MinigameManager : MonoBehaviour
{
    [SerializeField]
    public List<BaseMinigame> kickMinigame;

    private BaseMinigame selectedMinigameInstance;

    private BallForcesSystem ballForceSystem;
    private FootballGameEvents gameEvents;

    private MeshRenderer ballRenderer;

    private GameObject ball;

    private float timeCounter;
    private float focusTimeCounter;
    private float lastTimeFocus;
    /// <summary>
    /// Set once the ball has been on screen for visibleTimerTimeout real seconds. Only after that
    /// does leaving the view count as a failure.
    /// </summary>
    private bool ballEnterRendered;

    public Action<Vector3> minigameEndCallback;

    public AnimationCurve timeScaleDifficultyBased;


    public float minigameTimeout;

    /// <summary>
    /// Real seconds left before a timeout failure. The value is negative once timeCounter passes
    /// minigameTimeout.
    /// </summary>
    public float GetTimeOut {
        get{
            return minigameTimeout - timeCounter;
        }
    }

    private float visibleTimer;
	public float visibleTimerTimeout = 0.5f;
    public bool failByTimeOut = true;

    public float focusTimeStep = 0.1f;//In seconds
    public float focusValueDecrement = 0.2f;// percentage from 100% GameLogic.GameInfo.PlayerEnergy
    public float focusSlowFactor = 10.0f;//Slow motion increment

    /// <summary>
    /// Indices into kickMinigame whose selection keeps focus disabled.
    /// </summary>
    public int[] minigameWithoutFocus;//Minigames that cannot run with focus

    public bool FocusEnabled {
        get{
            return  (enableFocus == FocusStatus.ENABLED);
        }
    }

    private FocusStatus enableFocus;

    /// <summary>
    /// Level thresholds indexed like kickMinigame; SelectMinigame uses them to limit which entries
    /// can be drawn.
    /// </summary>
    public int[] levelStep;

    /// <summary>
    /// While true, running focus costs no energy. Reset sets it back to false.
    /// </summary>
    public bool hasUsedOneShootFocus;

	void Awake()
	{

	}

	// Use this for initialization
	void Start () {
        // Disables the component until Init re-enables it, so an Init that runs before Start would
        // be undone here. focusSlowFactor is scaled by ControlFeat01 clamped to 0.1..1, for
        // example 10 × 0.4 = 4. Because the field scales itself, this depends on Start running
        // once per component.
        this.enabled = false;
        float reduction = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip.ControlFeat01;
        float reductionBounded = Mathf.Clamp(reduction,0.1f,1.0f);
        focusSlowFactor *= reductionBounded;
	}

    void OnDestroy()
    {
        this.kickMinigame.Clear();
        this.kickMinigame = null;
        this.gameEvents = null;
        this.selectedMinigameInstance = null;
        SlowMotionManager.GetInstance.Normal();
    }
	// Update is called once per frame
    void Update () {

        // Dividing deltaTime by timeScale gives real seconds, so the timers keep real pace under
        // slow motion: at timeScale 0.25, a 0.005 s frame counts as 0.02 s. The guard skips paused
        // frames and avoids dividing by zero.
        if (Time.timeScale > 0)
        {
            if (this.ballRenderer.isVisible)
            {
                visibleTimer += Time.deltaTime / Time.timeScale;
            }
            if (visibleTimer >= visibleTimerTimeout)
            {
                this.ballEnterRendered = true;
            }
            // Fails when the ball was seen long enough and is now off screen, or when
            // failByTimeOut is set and the timeout has passed. This check runs before this frame's
            // time is added.
            if ((this.ballEnterRendered && !this.ballRenderer.isVisible) || (failByTimeOut && (timeCounter >= minigameTimeout)))
            {
              //NotifyFailure
                MinigameStop();
                NotifyFailure();
                // Pins the counter at the timeout so GetTimeOut reads zero after a failure.
                // MinigameStop has already disabled the component, so its OnDisable reset has run
                // as well.
                this.timeCounter = minigameTimeout;
                Reset();
            }
            // While focus runs, the timeout clock is frozen and only the focus clock advances.
            if (this.enableFocus != FocusStatus.RUNNING) {
                timeCounter += Time.deltaTime / Time.timeScale;
            }
            else {
                focusTimeCounter += Time.deltaTime / Time.timeScale;
                // Energy drains in steps. With focusTimeStep 0.1 and focusValueDecrement 0.2, one
                // second of focus costs about 2 energy. Once less than one step of energy remains,
                // focus is switched off.
                if (focusTimeCounter - lastTimeFocus > (focusTimeStep)) {
                    lastTimeFocus = focusTimeCounter;
                    if (!hasUsedOneShootFocus)
                    {
                        if (GameLogic.GameInfo.PlayerEnergy >= focusValueDecrement) {
                            GameLogic.GameInfo.RemoveEnergy(focusValueDecrement);
                        }
                        else
                        {
                            DeactivateFocus();
                        }
                    }
                }
            }
        }
	}

    void StopBallGravity()
    {
        this.ball.rigidbody.useGravity = false;
    }

    /// <summary>
    /// Arms the manager for one kick. It clears the timers and focus, stores the ball, its force
    /// system and the end callback, slows time by the curve value for the given difficulty, and
    /// subscribes to Failure events under this instance id.
    /// </summary>
    public void Init(GameObject ball ,BallForcesSystem ballForceSystem,Action<Vector3> minigameEndCallback,float difficulty)
    {
        this.enabled = true;
        this.enableFocus = FocusStatus.DISABLED;
        this.timeCounter = 0;
        this.focusTimeCounter = 0;
        this.lastTimeFocus = 0;

        this.ballForceSystem = ballForceSystem;
        this.ball = ball;
        this.minigameEndCallback = minigameEndCallback;
        this.ballRenderer = ballForceSystem.GetComponentInChildren<MeshRenderer>();

        // Higher curve values give a smaller factor: SavedTime 1 with a curve value of 4 sets
        // timeFactor to 0.25.
        float magnitude = timeScaleDifficultyBased.Evaluate(difficulty);
        float factor = SlowMotionManager.GetInstance.SavedTime / magnitude;
        SlowMotionManager.GetInstance.timeFactor = factor;
        SlowMotionManager.GetInstance.Slow();
        gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
        // Any Failure event, including the one NotifyFailure sends, reaches OnGameEvent and
        // disables the manager. OnDisable then unsubscribes.
        gameEvents.Subscribe(this.GetInstanceID(),GameEventsUtils.GetFlagsByEvents(GameEvent.Failure),OnGameEvent);
    }

    /// <summary>
    /// Focus becomes available unless the chosen index appears in minigameWithoutFocus.
    /// </summary>
    private void DetectFocus(int selectedMinigameIdx)
    {
        enableFocus = FocusStatus.ENABLED;
        for (int i = 0; i < minigameWithoutFocus.Length; i++)
        {
            if (minigameWithoutFocus[i] == selectedMinigameIdx)
            {
                enableFocus = FocusStatus.DISABLED;
            }
        }
    }

    public string MinigameCameraID()
    {
        return this.selectedMinigameInstance.cameraID;
    }

    /// <summary>
    /// Limits the draw to unlocked entries: the count becomes one more than the last index whose
    /// threshold the player meets. With levelStep {0,5,10} and level 7, indices 0 and 1 can be
    /// drawn. If no threshold is met, the whole of kickMinigame is eligible. levelStep needs no
    /// more entries than kickMinigame.
    /// </summary>
    private void SelectMinigame()
    {
        int minigameCount = kickMinigame.Count;
        int playerLevel = GameLogic.GameInfo.PlayerLevel;
        for (int i = 0; i < levelStep.Length; i++)
        {
            if (playerLevel >= levelStep[i])
            {
                minigameCount = i + 1;
            }
        }

        int selectedMinigameIdx = UnityEngine.Random.Range(0,minigameCount);
        selectedMinigameInstance = kickMinigame[selectedMinigameIdx];

        DetectFocus(selectedMinigameIdx);
    }

    public void PerformMinigame()
    {
        SelectMinigame();
        if (selectedMinigameInstance)
        {
            selectedMinigameInstance.PerformMinigame(MinigameEnded);
        }
    }

    /// <summary>
    /// Runs the given minigame directly, then enables focus without checking minigameWithoutFocus.
    /// </summary>
    public void PerformMinigame(BaseMinigame selectedMinigame)
    {
        selectedMinigameInstance = selectedMinigame;
        selectedMinigameInstance.PerformMinigame(MinigameEnded);
        this.enableFocus = FocusStatus.ENABLED;
    }

    /// <summary>
    /// Moves only from ENABLED to RUNNING, so focusSlowFactor is added once per activation and
    /// DeactivateFocus subtracts the same amount.
    /// </summary>
    public void ActivateFocus()
    {
        if ((this.enabled) && (this.enableFocus == FocusStatus.ENABLED))
        {
            this.enableFocus = FocusStatus.RUNNING;
            SlowMotionManager.GetInstance.timeFactor += focusSlowFactor;
            SlowMotionManager.GetInstance.Slow();
        }
    }

    void DeactivateFocus()
    {
        this.enableFocus = FocusStatus.DISABLED;
        UIController.Menu.GetMenuContent<UIMenu.MinigameBallEntranceContent>("MinigameBallEntranceContent".GetHashCode()).LockButton();
        SlowMotionManager.GetInstance.timeFactor -= focusSlowFactor;
        SlowMotionManager.GetInstance.Slow();
    }

    void MinigameEnded(Vector3 entranceForce)
    {
        minigameEndCallback.Invoke(entranceForce);
    }


    /// <summary>
    /// When a kick has been set up, freezes the ball by stopping its forces, turning off gravity
    /// and making it kinematic. It then disables the manager, whose OnDisable resets its state.
    /// </summary>
    public void MinigameStop()
    {
        if (ballForceSystem != null)
        {
            ballForceSystem.StopSystem();
            StopBallGravity();
            this.ball.rigidbody.isKinematic = true;
        }
        this.enabled = false;
    }

    /// <summary>
    /// Looks up the event hub here as well, in case Init never ran.
    /// </summary>
    void NotifyFailure()
    {
        if (this.gameEvents == null)
        {
            this.gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
        }
        this.gameEvents.NotifyEvent(GameEvent.Failure);
    }

    void OnGameEvent(GameEvent iEvent, object iParam)
    {
        this.enabled = false;
    }

    void OnEnable()
    {
        this.Reset();
    }

    void OnDisable()
    {
        this.Reset();
        if (this.gameEvents != null)
		{ 
        	this.gameEvents.Unsubscribe (GetInstanceID ());
		}
    }   

    /// <summary>
    /// Clears focus and visibility state but not timeCounter, so GetTimeOut keeps its last value
    /// until Init zeroes the counter.
    /// </summary>
    private void Reset()
    {
        this.hasUsedOneShootFocus = false;
        this.visibleTimer = 0;
        this.focusTimeCounter = 0;
        this.lastTimeFocus = 0;
        this.ballEnterRendered = false;
        this.enableFocus = FocusStatus.DISABLED;
    }
}
