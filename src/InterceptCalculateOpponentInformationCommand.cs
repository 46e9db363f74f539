/*
 * Stages the two opponents for the intercept quick-time event and records clip timings in the
 * shared InterceptQTEParam. The passer is placed shootRadius beyond the ball, on the side away
 * from the receiver, and turned toward the receiver. The receiver is moved receiverRadius further
 * from the passer and turned toward it. Each opponent gets a single-play clip and is made visible
 * and skinned, with its pelvis collider disabled.
 */
using UnityEngine;
using AI;

public class InterceptCalculateOpponentInformationCommand : BaseCommand {
	
	private Animation playerAnim;
	private InterceptQTEParam param;

	[SerializeField]
	private AnimationClip shootAnimation;

	[SerializeField]
	private AnimationClip runAnimation;

	
	[Range(0f, 1f)]
	[SerializeField]
	private float lengthFactor;

	
	public InterceptCalculateOpponentInformationCommand () : base () {
	}

	private const float displace = 1.5F;

	#region methods

	public static InterceptCalculateOpponentInformationCommand Create() {
		return ScriptableObject.CreateInstance<InterceptCalculateOpponentInformationCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {
		this.param = this.parameters as InterceptQTEParam;

		// Unit vector from the receiver to the passer; the receiver gets its negation, so the two
		// players face each other.
		Vector3 shootDestination = (param.opponentWithBall.transform.position - param.opponentReceiver.transform.position).normalized;
		SetupPlayer(param.opponentWithBall, shootDestination, param.ball.transform.position, param.shootRadius, WrapMode.Once, shootAnimation);
		param.shootDuration = shootAnimation.length * 0.472f;
		SetupPlayer(param.opponentReceiver, -shootDestination, param.opponentReceiver.transform.position, param.receiverRadius, WrapMode.Once, runAnimation);
		// InterceptQTEKickWaitCommand starts the receiver's run clip at this time, so only the
		// last lengthFactor share of the clip plays; a 2-second clip with lengthFactor 0.25 starts
		// at 1.5.
		param.runDuration = runAnimation.length * (1f - lengthFactor);
		param.runAnimationName = runAnimation.name;

		commandEndCallback();
	}

	private void SetupPlayer(GameObject player, Vector3 direction, Vector3 position, float radius, WrapMode mode, AnimationClip clip) {
		this.playerAnim = player.GetComponent<Animation>();
		this.playerAnim.cullingType = AnimationCullingType.AlwaysAnimate;
		clip.wrapMode = mode;
		this.playerAnim.AddClip(clip, clip.name);
		this.playerAnim.clip = clip;
		player.GetComponent<SoccerPlayerAnimation>().RemoveAnimations();
		player.GetComponent<PlayerConfiguration>().SetRender(true);
		player.GetComponent<PlayerRenderersCtrl>().SetSkinned(true);
		player.GetComponent<Player>().ColliderInPelvis.collider.enabled = false;
		// The position is offset from the given point along direction, and the player then faces
		// the opposite way; its height is left unchanged.
		Vector3 playerPos = position + direction * radius;
		playerPos.y = player.transform.position.y;
		player.transform.position = playerPos;
		player.transform.forward = -direction;
	}

	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
	
}
