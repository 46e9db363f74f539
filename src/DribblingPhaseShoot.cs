/*
 * Shooting phase. On setup it starts a 3-second countdown, sizes the aiming arrow from the main
 * player's power skill, and takes aim limits from the goal posts on the player's side of the
 * stadium. Each frame, SetArrowPosition puts the arrow on the ball and swings it between the two
 * limits. When the countdown runs out, the phase calls the finish callback, then resets and hides
 * the arrow. The setters must be called before SetupPhase, which reads them.
 */
using UnityEngine;
using FootballManagement;

public class DribblingPhaseShoot : IDribblingPhase
{
	/// <summary>
	/// Countdown length in seconds, used both for the on-screen timer and for this phase's own
	/// finish check.
	/// </summary>
	private const float arrowDuration = 3f;
	private const float timeStartPulseAnim = 1.5f;
	/// <summary>
	/// The arrow is shrunk to this scale while aiming and restored to 1 when the phase ends.
	/// </summary>
	private float arrowScale = 0.25f;
	
	private enum ANIM_DIR
	{
		LEFT=0,
		RIGHT=1,
	};
	
	private SimpleBlendshape arrow = null;
	private float arrowSpeedMultiplier = 1f;
	private Vector3 goalLeft;
	private Vector3 goalRight;
	private InputDirectionViewer inputDirectionViewer;
	private Transform ballTarget;
	private float time;

	private float minForceValue;
	private float maxForceValue;
	private float leftGoalError;
	private float rightGoalError;
	
	public float ArrowSpeedMultiplier{set{arrowSpeedMultiplier = value;}}
	public float MinForceValue{set{minForceValue = value;}}
	public float MaxForceValue{set{maxForceValue = value;}}
	public float LeftGoalError{ set{ leftGoalError = value;} }
	public float RightGoalError{ set{ rightGoalError = value;} }
	
	public DribblingPhaseShoot()
	{
	}
	
	public override void SetupPhase()
	{
		timeCounter = 0f;
		timerWaitDuration = arrowDuration;
		
		UIMenu.InGameTimerContent menuContent = UIController.Menu.GetMenuContent<UIMenu.InGameTimerContent>("InGameTimerContent".GetHashCode());
		menuContent.StartColor = Color.white;
		menuContent.PulseColor = Color.red;
		menuContent.digitType = UIMenu.InGameTimerType.DOUBLEDIGIT;
		menuContent.TimeVal = arrowDuration;
		menuContent.TimeValStartPulseAnimation = timeStartPulseAnim;
		UIController.Menu.ShowContents(new int[]{"InGameTimerContent".GetHashCode()});

		inputDirectionViewer = GameplayComponents.Instance.GetObjectComponent<InputDirectionViewer>(StaticConf.GameComponentsID.InputDirection);
		FootballSkillsData data = ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip;
		// The factor is the force picked for the player's power, taken relative to the maximum.
		// With min 10, max 20 and Power01 0.5 it is (10 + 10 × 0.5) / 20 = 0.75. A max of 0
		// divides by zero.
		inputDirectionViewer.ArrowLengthFactor = ((minForceValue+
		                                          (maxForceValue-minForceValue)*data.Power01)/maxForceValue);
		
		arrow = inputDirectionViewer.Arrow;
		arrow.gameObject.SetActive(true);
		arrow.transform.localScale = Vector3.one*arrowScale;
		GameObject stad = MatchResourcesManager.Instance.GetObjectByID("Stadium");
		Stadium myStadium = stad.GetComponent<Stadium>();
		// Only the Stadium component is used after the object is handed back; the ball below is
		// handled the same way through its transform.
		MatchResourcesManager.Instance.ReleaseObject(stad);
		Vector3 goalRightForward;
		Vector3 goalLeftForward;
		if(myStadium.side==Stadium.PlayerSide.North)
		{
			goalLeft = myStadium.StadiumNorth.goalPostTL.position;
			goalRight = myStadium.StadiumNorth.goalPostTR.position;
			goalRightForward = myStadium.StadiumNorth.goalPostTR.forward;
			goalLeftForward = myStadium.StadiumNorth.goalPostTL.forward;
		}
		else
		{
			goalLeft = myStadium.StadiumSouth.goalPostTL.position;
			goalRight = myStadium.StadiumSouth.goalPostTR.position;
			goalRightForward = myStadium.StadiumSouth.goalPostTR.forward;
			goalLeftForward = myStadium.StadiumSouth.goalPostTL.forward;
		}
		// The viewer is placed from the left post before the error offsets below move the aim
		// limits.
		inputDirectionViewer.PositionateViewer(-goalLeft, arrow.MaxArrowLength);
		// The left limit moves by +leftGoalError along its post's forward axis, and the right
		// limit moves by −rightGoalError along its own post's forward axis.
		goalLeft = goalLeft + goalLeftForward * leftGoalError;
		goalRight = goalRight + goalRightForward * -rightGoalError;

		GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
		ballTarget = ball.transform;
		MatchResourcesManager.Instance.ReleaseObject(ball);
		UIController.Menu.ShowContents(new int[]{"InputDirectionContent".GetHashCode()});
	}
	
	public override void ExecutePhase()
	{
		timeCounter+=Time.deltaTime;
		SetArrowPosition();
		
		if(timeCounter > timerWaitDuration)
		{
			// Cleanup runs after the finish callback. Since arrow becomes null, ExecutePhase must
			// not run again until SetupPhase fetches the arrow anew.
			onFinished();
			arrow.transform.localScale = Vector3.one;
			arrow.gameObject.SetActive(false);
			arrow = null;
		}
	}
	
	/// <summary>
	/// Points the arrow from the ball toward a point that sweeps between the two goal limits. Both
	/// limits are flattened to the ball's height, so each direction has no vertical part.
	/// </summary>
	private void SetArrowPosition()
	{
		arrow.transform.position = ballTarget.position;

		Vector3 vTL = goalLeft;
		vTL.y = ballTarget.position.y;
		vTL -= ballTarget.position;
		vTL.Normalize();
		
		Vector3 vTR = goalRight;
		vTR.y = ballTarget.position.y;
		vTR -= ballTarget.position;
		vTR.Normalize();
		// PingPong runs 0 → 1 → 0 with a period of 2, so at 0 the arrow aims at the right limit
		// and at 1 at the left. With speed multiplier 1, one side-to-side sweep takes one second.
		arrow.gameObject.transform.forward = Vector3.Lerp(vTR, vTL, Mathf.PingPong(time,1f));
		// time is not cleared in SetupPhase, so a later shot resumes the sweep where the last one
		// stopped.
		time += Time.deltaTime*arrowSpeedMultiplier;
	}
}
