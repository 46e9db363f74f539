/*
 * Runs the dribbling quick-time event as a state machine whose current phase object is ticked from
 * Update while the component is enabled. Writing Dribbling_phase notifies the camera callback and
 * swaps in and sets up the matching phase object. When a phase reports completion,
 * OnDribblingPhaseFinished picks the next step and fires the outer callbacks. Animation events
 * (CorrectDribblingArea, OnTackleArea, OnDribblingFall, OnDribblingFinished) and gesture results
 * drive the transitions, with a counter that opens and closes the input window. Many callbacks are
 * invoked without null checks, and several setters write into phase objects, so wiring must happen
 * after Awake and before Run or Init.
 */
using UnityEngine;
using System;

using static GestureTemplateSaved;

public class DribblingDirector : MonoBehaviour {

	[SerializeField] private Gesture gesture;
    [SerializeField] private Transform stampTargetPos;
    /// <summary>
    /// Invoked with no null check when SUCCESS_CONTINUE finishes, so it must be assigned before a
    /// dribble can complete.
    /// </summary>
    private Action onDribblingOccur;
    public Action OnDribblingOccur { set { onDribblingOccur = value; } }

    /// <summary>
    /// Invoked with no null check when the FALL phase finishes.
    /// </summary>
    private Action onInterceptOccur;
    public Action OnInterceptOccur { set { onInterceptOccur = value; } }

    /// <summary>
    /// Set only through the CurrentPhase setter, which also runs SetupPhase; it stays null until
    /// the first Dribbling_phase write, so Update must not run before then.
    /// </summary>
    private IDribblingPhase currentPhase;

    private DribblingPhaseRunning phaseRunning;
    private DribblingPhaseStartDribbling phaseStartDribbling;
    private DribblingPhaseSuccess phaseSuccess;
    private DribblingPhaseSuccessContinue phaseSuccessContinue;
    private DribblingPhaseFall phaseFall;
    private DribblingPhaseChoose phaseChoose;
    private DribblingPhaseShoot phaseShoot;
    private DribblingPhaseBusy phaseBusy;
    private DribblingPhasePreShoot phasePreShoot;
    
    /// <summary>
    /// OnLeft and OnRight accept a choice only while this is CORRECT; success and fall both set it
    /// to UNKNOWN.
    /// </summary>
    private DribblingInfo.DRIBBLING_ACTION_STATE dribbling_action_state = DribblingInfo.DRIBBLING_ACTION_STATE.EARLY;
    private DribblingInfo.DRIBBLING_PHASE dribbling_phase;
    private DribblingInfo.DRIBBLING_CORRECT_DIRECTION dribbling_correct_direction;

    private Action onFinished;
    private Action onFall;
    private Action onTackleArea;
    private Action<bool> onSlowMotion;
    private Action<DribblingInfo.DRIBBLING_PHASE> onCameraCallback;
    private Action resetTimescale;

    /// <summary>
    /// Number of CORRECT animation events needed to open the choice window; currCorrectAreaEvent
    /// counts down from it on CORRECT and back up on LATE.
    /// </summary>
    private readonly int correctAreaEvent = 2;
    private int currCorrectAreaEvent;

    /// <summary>
    /// Cleared by a success or a fall so later animation events are ignored; only Stop sets it back
    /// to true.
    /// </summary>
    private bool acceptAnimationEvent = true;
    /// <summary>
    /// Gates OnLeft and OnRight and the fall's timeout stamp; cleared by a success or a wrong
    /// choice, restored by Run and Stop.
    /// </summary>
    private bool inputEnabled = true;

    private TemplateInfo.template_description dribblingCorrectGesture;
    private UIMenu.DribblingArrowMenuContent arrowMenuContent;

    /// <summary>
    /// Passed to every stamp shown here as its displayDuration.
    /// </summary>
    private readonly float displayStampDuration = 1.5f;

	/// <summary>
	/// Assigning OnGestureRecognizerFinished replaces any handler already registered there.
	/// Disabling the component keeps Update from calling ExecutePhase on the still-null
	/// currentPhase until Run or StartDirectorFromPhase enables it.
	/// </summary>
	private void Awake() {
        currCorrectAreaEvent = correctAreaEvent;
        GestureRecognizer.OnGestureRecognizerFinished = new Action<TemplateInfo.template_description, GestureRecognizer.GestureRecognizerResult>(OnGestureRecognizerFinished);
		CreatePhases();
		this.enabled = false;
	}

    private void Update() {
        currentPhase.ExecutePhase();
    }

    public void SetOnFinished(Action onFinishedCallback) {
        onFinished = onFinishedCallback;
    }

    /// <summary>
    /// Besides storing the state, toggles slow motion: CORRECT turns it on, LATE turns it off,
    /// other states change nothing.
    /// </summary>
    public void SetDribblingActionState(DribblingInfo.DRIBBLING_ACTION_STATE actionState) {
        dribbling_action_state = actionState;
        CheckDribblingActionStateEvent();
    }

    public void SetDribblingCorrectDirection(DribblingInfo.DRIBBLING_CORRECT_DIRECTION correctDir) {
        dribbling_correct_direction = correctDir;
    }

    public DribblingInfo.DRIBBLING_CORRECT_DIRECTION Dribbling_correct_direction {
        get { return dribbling_correct_direction; }
    }

    /// <summary>
    /// These forwarders write into phase objects created in Awake, so calling them before Awake
    /// throws a NullReferenceException.
    /// </summary>
    public void SetOnAnimationRunningTimescaleUpdate(Action<float> callback) {
        phaseRunning.OnAnimationTimeScale = callback;
    }

    public void SetOnAnimationDribblingTimescaleUpdate(Action<float> callback) {
        phaseSuccess.OnAnimationTimeScale = callback;
    }

    public void SetOnUpdateAnimationDribblingAndRotationTimescale(Action<float> callback) {
        phaseSuccessContinue.OnAnimationTimeScale = callback;
    }

    public void SetOnUpdateRunningShootTimescale(Action<float> callback) {
        phasePreShoot.OnAnimationTimeScale = callback;
    }

    public UIMenu.DribblingArrowMenuContent ArrowMenuContent {
        set { arrowMenuContent = value; }
    }

    /// <summary>
    /// Shoot tuning is forwarded to phaseShoot the same way and likewise needs Awake to have run.
    /// </summary>
    public float ArrowSpeedMultiplier {
        set { phaseShoot.ArrowSpeedMultiplier = value; }
    }

    public float ArrowMinForceValue {
        set { phaseShoot.MinForceValue = value; }
    }

    public float ArrowMaxForceValue {
        set { phaseShoot.MaxForceValue = value; }
    }
    
    public float LeftGoalError {
        set { phaseShoot.LeftGoalError = value; }
    }
    
    public float RightGoalError {
        set { phaseShoot.RightGoalError = value; }
    }

    /// <summary>
    /// Example with correctAreaEvent 2: two CORRECT events take the counter 2→1→0, entering CHOOSE,
    /// showing the arrow menu and turning slow motion on. Two LATE events then take it 0→1→2, which
    /// stops gesture recognition, turns slow motion off and shows the red timeout stamp. Other
    /// states leave the counter alone, and nothing happens once acceptAnimationEvent is false.
    /// </summary>
    public void CorrectDribblingArea(DribblingInfo.DRIBBLING_ACTION_STATE actionState) {
        if(acceptAnimationEvent) {
            if(actionState == DribblingInfo.DRIBBLING_ACTION_STATE.CORRECT) {
                currCorrectAreaEvent--;
                if(currCorrectAreaEvent == 0) {
                    // Setting the phase first calls resetTimescale and sets up phaseChoose; the
                    // arrow icon comes from the gesture stored by
                    // SetDribblingCorrectGestureFromAnimGestureKey.
                    Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.CHOOSE;
                    arrowMenuContent.SetGestureIcon(dribblingCorrectGesture.IconName, dribbling_correct_direction);
                    UIController.Menu.ShowContents("DribblingArrowMenuContent".GetHashCode());
                    SetDribblingActionState(actionState);
                }
            }
            else if(actionState == DribblingInfo.DRIBBLING_ACTION_STATE.LATE) {
                currCorrectAreaEvent++;
                if(currCorrectAreaEvent == correctAreaEvent) {
                    gesture.StopRecognize();
                    SetDribblingActionState(actionState);

                    var stampContent = UIController.Menu.GetMenuContent<UIMenu.StampContent>("StampContent".GetHashCode());
                    stampContent.SetDescText(LanguageLabelManager.Instance().GetText("TimeoutDribbling"));
                    stampContent.SetTargetPos(stampTargetPos.position);
                    stampContent.SetColor(Color.red);
                    stampContent.displayDuration = displayStampDuration;

                    UIController.Menu.ShowContents("StampContent".GetHashCode());
                }
            }
        }
    }

    /// <summary>
    /// Writing RUNNING notifies the camera and sets up phaseRunning. acceptAnimationEvent is not
    /// reset here, so after a success or fall Stop must run before the next Run.
    /// </summary>
    public void Run() {
        dribbling_action_state = DribblingInfo.DRIBBLING_ACTION_STATE.EARLY;
        this.Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.RUNNING;
        this.enabled = true;
        inputEnabled = true;
    }

    /// <summary>
    /// Writing UNKNOWN still fires the camera callback and sets up phaseBusy; disabling the
    /// component afterwards keeps that phase from executing until it is enabled again.
    /// </summary>
    public void Stop() {
        UIController.Menu.HideContents("DribblingArrowMenuContent".GetHashCode());
        currCorrectAreaEvent = correctAreaEvent;
        this.Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.UNKNOWN;
        dribbling_action_state = DribblingInfo.DRIBBLING_ACTION_STATE.EARLY;
        acceptAnimationEvent = true;
        inputEnabled = true;
        this.enabled = false;
    }

    private void CheckDribblingActionStateEvent() {
        switch(dribbling_action_state) {
            case DribblingInfo.DRIBBLING_ACTION_STATE.CORRECT:
                if(onSlowMotion != null)
                    onSlowMotion(true);
                break;
            case DribblingInfo.DRIBBLING_ACTION_STATE.LATE:
                if(onSlowMotion != null)
                    onSlowMotion(false);
                break;
        }
    }

    /// <summary>
    /// Reached from OnLeft or OnRight on a correct choice. Clearing both flags turns later fall
    /// events and inputs into no-ops. OnDribblingPhaseFinished has no SUCCESS case;
    /// OnDribblingFinished advances the phase to SUCCESS_CONTINUE.
    /// </summary>
    private void OnDribblingSuccess() {
        acceptAnimationEvent = false;
        inputEnabled = false;

        FootballGameEvents gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
        gameEvents.NotifyEventAsHuman(GameEvent.Dribbling);
        
        gesture.StopRecognize();
        UIController.Menu.HideContents("DribblingArrowMenuContent".GetHashCode(), "InGameTimerContent".GetHashCode());
        Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.SUCCESS;
        dribbling_action_state = DribblingInfo.DRIBBLING_ACTION_STATE.UNKNOWN;
    }

    /// <summary>
    /// Runs at most once between Stop calls and never after a success, because both clear
    /// acceptAnimationEvent. The timeout stamp and wrong-choice handling appear only if the player
    /// had not already chosen wrong.
    /// </summary>
    public void OnDribblingFall() {
        if(acceptAnimationEvent) {
            acceptAnimationEvent = false;

            FootballGameEvents gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
            gameEvents.NotifyEventAsCPU(GameEvent.InterceptStop);

            if(inputEnabled) {
                WrongChooseStampMessage("TimeoutDribbling");
                WrongChoose();
            }

            Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.FALL;
            dribbling_action_state = DribblingInfo.DRIBBLING_ACTION_STATE.UNKNOWN;
            
            if(onFall != null)
                onFall();
        }
    }

    /// <summary>
    /// Ignored in every phase but SUCCESS.
    /// </summary>
    public void OnDribblingFinished() {
        if(dribbling_phase == DribblingInfo.DRIBBLING_PHASE.SUCCESS) {
            Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.SUCCESS_CONTINUE;
        }
    }

    public void OnShootPhaseBegin() {
    }

    /// <summary>
    /// onTackleArea is called without a null check before the phase changes.
    /// </summary>
    public void OnTackleArea() {
        onTackleArea();
        Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.START_DRIBBLING;
    }

    /// <summary>
    /// Every phase reports completion through the same OnDribblingPhaseFinished, which tells them
    /// apart by dribbling_phase rather than by sender.
    /// </summary>
    private void CreatePhases() {
        phaseRunning = new DribblingPhaseRunning();
        phaseStartDribbling = new DribblingPhaseStartDribbling();
        phaseSuccess = new DribblingPhaseSuccess();
        phaseSuccessContinue = new DribblingPhaseSuccessContinue();
        phaseFall = new DribblingPhaseFall();
        phaseChoose = new DribblingPhaseChoose();
        phaseShoot = new DribblingPhaseShoot();
        phaseBusy = new DribblingPhaseBusy();
        phasePreShoot = new DribblingPhasePreShoot();

        phaseRunning.OnFinished = OnDribblingPhaseFinished;
        phaseStartDribbling.OnFinished = OnDribblingPhaseFinished;
        phaseSuccess.OnFinished = OnDribblingPhaseFinished;
        phaseSuccessContinue.OnFinished = OnDribblingPhaseFinished;
        phaseFall.OnFinished = OnDribblingPhaseFinished;
        phaseChoose.OnFinished = OnDribblingPhaseFinished;
        phaseBusy.OnFinished = OnDribblingPhaseFinished;
        phaseShoot.OnFinished = OnDribblingPhaseFinished;
        phasePreShoot.OnFinished = OnDribblingPhaseFinished;
    }

    /// <summary>
    /// Setting a phase always runs its SetupPhase, even when the same phase object is set again.
    /// </summary>
    IDribblingPhase CurrentPhase {
        set {
            currentPhase = value;
            currentPhase.SetupPhase();
        }
    }

    /// <summary>
    /// CHOOSE and FALL reset the time scale before their setup; any value without a case, such as
    /// UNKNOWN or FALL_END, selects phaseBusy.
    /// </summary>
    private void ConfigurePhase() {
        switch(dribbling_phase) {
            case DribblingInfo.DRIBBLING_PHASE.RUNNING:
                CurrentPhase = phaseRunning;
                break;
            case DribblingInfo.DRIBBLING_PHASE.SUCCESS:
                CurrentPhase = phaseSuccess;
                break;
			case DribblingInfo.DRIBBLING_PHASE.SUCCESS_CONTINUE:
                CurrentPhase = phaseSuccessContinue;
                break;
            case DribblingInfo.DRIBBLING_PHASE.CHOOSE:
                resetTimescale();
                CurrentPhase = phaseChoose;
                break;
            case DribblingInfo.DRIBBLING_PHASE.FALL:
                resetTimescale();
                CurrentPhase = phaseFall;
                break;
            case DribblingInfo.DRIBBLING_PHASE.RUNNING_SHOOT:
                CurrentPhase = phasePreShoot;
                break;
            case DribblingInfo.DRIBBLING_PHASE.SHOOT_ACTION:
                CurrentPhase = phaseShoot;
                break;
            default:
                CurrentPhase = phaseBusy;
                break;
		}
	}

    /// <summary>
    /// Lets outside code end the current phase as if the phase object had reported it.
    /// </summary>
    public void ForceFinishCurrentPhase() {
        OnDribblingPhaseFinished();
    }

    /// <summary>
    /// Only four phases react; completions in RUNNING, SUCCESS, CHOOSE and the rest do nothing.
    /// SHOOT_ACTION and SUCCESS_CONTINUE both end with Stop and UNKNOWN, while FALL ends with
    /// FALL_END, leaving phaseBusy set up on a disabled component.
    /// </summary>
    private void OnDribblingPhaseFinished() {

        switch(dribbling_phase) {
            case DribblingInfo.DRIBBLING_PHASE.RUNNING_SHOOT:
                // No Stop here, so the component stays enabled and keeps executing phaseBusy.
                Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.UNKNOWN;
                onFinished();
                break;
            case DribblingInfo.DRIBBLING_PHASE.SHOOT_ACTION:
                Stop();
                onFinished();
                Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.UNKNOWN;
                break;
            case DribblingInfo.DRIBBLING_PHASE.SUCCESS_CONTINUE:
                onDribblingOccur();
                onFinished();
                Stop();
                Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.UNKNOWN;
                break;
            case DribblingInfo.DRIBBLING_PHASE.FALL:
                onFinished();
                onInterceptOccur();
                Stop();
                Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.FALL_END;
                break;
        }
    }

    /// <summary>
    /// Each call flips enabled, so a second call resumes Update; slow motion is requested with true
    /// on either call.
    /// </summary>
    private void Pause() {
    	this.enabled = !this.enabled;
        onSlowMotion(true);
    }

    private Action left;
    public void SetLeft(Action OnLeft) {
        left = OnLeft;
    }
    private Action right;
    public void SetRight(Action OnRight) {
        right = OnRight;
    }
    private Action playAnimations;
    public void SetStartDribbling(Action OnPlayAnimations) {
        playAnimations = OnPlayAnimations;
    }
    public void SetFall(Action onFallcallback) {
        onFall = onFallcallback;
    }

    public void SetOnTackleArea(Action callback) {
        onTackleArea = callback;
    }

    public void SetOnSlowMotion(Action<bool> callback) {
        onSlowMotion = callback;
    }

    public void SetOnCameraCallback(Action<DribblingInfo.DRIBBLING_PHASE> callback) {
        onCameraCallback = callback;
    }

    public void ResetTimescale(Action callback) {
        resetTimescale = callback;
    }

	/// <summary>
	/// Every write calls onCameraCallback first, with no null check, then configures the matching
	/// phase. There is no getter, so the class reads dribbling_phase directly.
	/// </summary>
	public DribblingInfo.DRIBBLING_PHASE Dribbling_phase {
		set {
			dribbling_phase = value;
            onCameraCallback(dribbling_phase);
			ConfigurePhase();
		}
	}

    /// <summary>
    /// The stored template supplies the key checked in OnGestureRecognizerFinished and the icon
    /// shown in the arrow menu; recognition of that key starts at once.
    /// </summary>
    public void SetDribblingCorrectGestureFromAnimGestureKey(string animGestureKey) {
        TemplateInfo.template_description tmpGestureInfo = gesture.GetTemplateInfoFromAnimGestureKey(animGestureKey);
        dribblingCorrectGesture = tmpGestureInfo;

        gesture.StartRecognize(dribblingCorrectGesture.AnimGestureKey);
    }

    public void SetAnimationDuration(float duration) {
        phaseChoose.AnimationDuration = duration;
    }

    public void SetSlowMotionFactor(float sFactor) {
        phaseChoose.SlowMotionFactor = sFactor;
    }

    /// <summary>
    /// Within CHOOSE with input on, success needs state CORRECT, direction LEFT and a left
    /// callback; EARLY or a RIGHT direction counts as wrong. Example: state LATE with direction
    /// LEFT matches neither branch and does nothing.
    /// </summary>
    private void OnLeft() {
        if(dribbling_phase == DribblingInfo.DRIBBLING_PHASE.CHOOSE && inputEnabled) {
            if(left != null && dribbling_action_state == DribblingInfo.DRIBBLING_ACTION_STATE.CORRECT && dribbling_correct_direction == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.LEFT) {
                arrowMenuContent.SetSuccess(true);
                left();
                OnDribblingSuccess();
            }
            else if(dribbling_action_state == DribblingInfo.DRIBBLING_ACTION_STATE.EARLY || dribbling_correct_direction == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.RIGHT) {
                WrongChooseStampMessage("WrongDribbling");
                WrongChoose();
            }
        }
    }

    /// <summary>
    /// Mirror of OnLeft with the directions swapped.
    /// </summary>
    private void OnRight() {
        if(dribbling_phase == DribblingInfo.DRIBBLING_PHASE.CHOOSE && inputEnabled) {
            if(right != null && dribbling_action_state == DribblingInfo.DRIBBLING_ACTION_STATE.CORRECT && dribbling_correct_direction == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.RIGHT) {
                arrowMenuContent.SetSuccess(true);
                right();
                OnDribblingSuccess();
            }
            else if(dribbling_action_state == DribblingInfo.DRIBBLING_ACTION_STATE.EARLY || dribbling_correct_direction == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.LEFT) {
                WrongChooseStampMessage("WrongDribbling");
                WrongChoose();
            }
        }
    }

    /// <summary>
    /// Unlike WrongChooseStampMessage, this also shows the stamp; input and recognition are left as
    /// they are.
    /// </summary>
    public void ShowWrongChooseStampMessage(string key) {
        WrongChooseStampMessage(key);
        UIController.Menu.ShowContents("StampContent".GetHashCode());
    }

    /// <summary>
    /// Only configures the shared stamp content, with the text upper-cased; callers decide when to
    /// show it.
    /// </summary>
    private void WrongChooseStampMessage(string key) {
        var stampContent = UIController.Menu.GetMenuContent<UIMenu.StampContent>("StampContent".GetHashCode());
        stampContent.SetDescText(LanguageLabelManager.Instance().GetText(key).ToUpper());
        stampContent.SetTargetPos(stampTargetPos.position);
        stampContent.SetColor(Color.red);
        stampContent.displayDuration = displayStampDuration;
    }

    /// <summary>
    /// Closes the input window: input and slow motion off, the arrow marked failed, recognition
    /// stopped. If the arrow menu is visible, only the stamp and the shared nav bar background stay
    /// shown; otherwise the icon is set, the arrow menu and stamp are shown, and the arrow menu is
    /// hidden again.
    /// </summary>
    private void WrongChoose() {
        inputEnabled = false;
        onSlowMotion(false);
        arrowMenuContent.SetSuccess(false);

        gesture.StopRecognize();

        bool arrowMenuContentActive = UIController.Menu.GetMenuContent<UIMenu.DribblingArrowMenuContent>("DribblingArrowMenuContent".GetHashCode()).IsActive;

        if(arrowMenuContentActive) {
            UIController.Menu.ShowContentsAndHideAll("StampContent".GetHashCode(), "NavBarContentSharedBg".GetHashCode());
        }
        else {
            arrowMenuContent.SetGestureIcon(dribblingCorrectGesture.IconName, dribbling_correct_direction);
            UIController.Menu.ShowContents("DribblingArrowMenuContent".GetHashCode(), "StampContent".GetHashCode());
            UIController.Menu.HideContents("DribblingArrowMenuContent".GetHashCode());
        }
        
    }

    /// <summary>
    /// playAnimations is called without a null check, so SetStartDribbling must come first.
    /// </summary>
    public void Init() {
        Run();
        playAnimations();
    }

    /// <summary>
    /// Unlike Run, leaves action state and both flags as they are; the phase is set up before the
    /// component is enabled.
    /// </summary>
    public void StartDirectorFromPhase(DribblingInfo.DRIBBLING_PHASE dribbPhase) {
        Dribbling_phase = dribbPhase;
        this.enabled = true;
    }

    /// <summary>
    /// A successful result whose key matches the expected gesture goes to OnLeft or OnRight by the
    /// correct direction, and those still check phase, input and action state. Any failed or
    /// mismatched result counts as wrong straight away, without checking phase or inputEnabled.
    /// </summary>
    private void OnGestureRecognizerFinished(TemplateInfo.template_description templateGestureInfo, GestureRecognizer.GestureRecognizerResult result) {
        if(result.success && templateGestureInfo.AnimGestureKey == dribblingCorrectGesture.AnimGestureKey) {
            if(dribbling_correct_direction == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.LEFT) {
                OnLeft();
            }
            else if(dribbling_correct_direction == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.RIGHT) {
                OnRight();
            }
        }
        else {
            WrongChooseStampMessage("WrongDribbling");
            WrongChoose();
        }

    }

    void OnDestroy() {
        gesture = null;
        phaseRunning = null;
        phaseStartDribbling = null;
        phaseSuccess = null;
        phaseSuccessContinue = null;
        phaseFall = null;
        phaseChoose = null;
        phaseBusy = null;
    }
}
