/*
 * Prepares the intercepting human player and the pass for the intercept quick-time event, writing
 * the results into the shared InterceptQTEParam. It moves the ball just in front of the passer,
 * computes the pass's aim point, perpendicular and kick vector, and loads the run, tackle and stop
 * clips onto the player. It gives the clip names to the InterceptDirector and ends at once;
 * InterceptQTEKickWaitCommand later reads these param fields.
 */
using UnityEngine;
using AI;

public class InterceptCalculateInformationCommand : BaseCommand {
	
	private Animation playerAnim;
	private InterceptQTEParam param;

	[SerializeField]
	private AnimationClip runAnimation;

	[SerializeField]
	private AnimationClip tackleAnimation;

	[SerializeField]
	private AnimationClip stoprunAnimation;
	
	[Range(0f, 1f)]
	[SerializeField]
	private float withBallToReceiver;

	[SerializeField]
	private float distanceFromTacklePoint;

	[SerializeField]
	private float timeToPass = 2f;
	
	public InterceptCalculateInformationCommand () : base () {
	}

	private const float displace = 1.5F;

	#region methods

	public static InterceptCalculateInformationCommand Create() {
		return ScriptableObject.CreateInstance<InterceptCalculateInformationCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {
		
		this.param = this.parameters as InterceptQTEParam;

		Vector3 passDirection = param.opponentReceiver.transform.position - param.opponentWithBall.transform.position;
		// The ball starts 1.5 units from the passer along the pass line and keeps its own height;
		// with the passer at (0,0,0) and the receiver at (10,0,0) it goes to (1.5,0,0).
		Vector3 ballPosition = param.opponentWithBall.transform.position + passDirection.normalized * displace;
		ballPosition.y = param.ball.transform.position.y;
		param.ball.transform.position = ballPosition;

		// withBallToReceiver picks the aim point along the pass: 0 is the passer, 1 the receiver
		// and 0.5 the midpoint.
		param.trajectoryCenter = Vector3.Lerp(param.opponentWithBall.transform.position, param.opponentReceiver.transform.position, withBallToReceiver);
		GeometryTool.PerpendicularVector(passDirection, ref param.trajectoryPerpendicular);
		// The kick vector is the pass direction times speed times ball mass, where speed is
		// distance over timeToPass; 20 units over 2 gives a speed of 10, and a mass of 0.45 then
		// gives a magnitude of 4.5.
		param.out_direction = passDirection.normalized * CalculateVelocity(passDirection.magnitude) * param.ball.rigidbody.mass;
		param.out_ball_spin = Vector2.zero;
		param.passDuration = CalculateInterceptTime;

		SetupPlayer();
		InterceptDirector director = GameplayComponents.Instance.GetObjectComponent<InterceptDirector>(StaticConf.GameComponentsID.InterceptDirector);
		director.TackleAnimName = tackleAnimation.name;
		director.StopAnimName = stoprunAnimation.name;
		director.RunAnimName = runAnimation.name;
		commandEndCallback();
	}

	private void SetupPlayer() {
		this.playerAnim = param.player.GetComponent<Animation>();
		// AlwaysAnimate keeps the clips playing even while the player's renderers are not visible.
		this.playerAnim.cullingType = AnimationCullingType.AlwaysAnimate;
		runAnimation.wrapMode = WrapMode.Loop;
		this.playerAnim.AddClip(runAnimation, runAnimation.name);
		this.playerAnim.AddClip(tackleAnimation, tackleAnimation.name);
		this.playerAnim.AddClip(stoprunAnimation, stoprunAnimation.name);
		this.playerAnim.clip = runAnimation;
		param.player.GetComponent<SoccerPlayerAnimation>().RemoveAnimations();
		param.player.GetComponent<PlayerConfiguration>().SetRender(true);
		// The tackle duration is a fixed fraction of the tackle clip's length;
		// InterceptQTEKickWaitCommand subtracts it from the pass time to size the run-up.
		param.tackleDuration = tackleAnimation.length * 0.421f;
	}

	float CalculateVelocity(float iSpace) {
		return (iSpace / CalculateInterceptTime);
	}

	float CalculateInterceptTime {
		get {
			return (timeToPass);
		}
	}

	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
	
}
