/*
 * Prepares the run-up to a shot. The match's player gets a running clip for the direction already
 * stored in the DribblingDirector, is posed at its first frame and placed so its target bone sits
 * where the ball was, and the ball is parented to that bone. The director then starts from its
 * RUNNING_SHOOT phase, changes the clip's speed along a curve and ends the command through
 * OnFinished.
 */
using UnityEngine;
using FootballManagement;
using Utils;

public class StartPreShootQTEAnimation : BaseCommand {

	private GameObject player;
	private GameObject ball;

	private Transform targetOnPlayer;
    AnimationClip currentPlayerAnimClip;

    Animation playerAnim;

	[SerializeField]
	private AnimationClip[] runningPlayerAnimClip;
	[SerializeField]
	private AnimationCurve runningShootTimescaleCurve;

	protected override void Execute_pv() {

		GetComponents();

		SetupPlayer();
		SetupBall();
		PlayAnimation();
		SetupPosition();

		SetupDirector();
    }

	void OnFinished() {
		commandEndCallback.Invoke();
	}

	#region utilities
	private void GetComponents() {
		player = MatchResourcesManager.Instance.GetObjectByID("Player");
		MatchResourcesManager.Instance.ReleaseObject(player);
		ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
		MatchResourcesManager.Instance.ReleaseObject(ball);
	}

    private void SetupPlayer() {
		DribblingDirector director =
			GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);

		playerAnim = player.GetComponent<Animation>();
		playerAnim.cullingType = AnimationCullingType.AlwaysAnimate;

		for (int i = 0; i < runningPlayerAnimClip.Length; i++) {
            playerAnim.AddClip(runningPlayerAnimClip[i], runningPlayerAnimClip[i].name);
        }

        // LEFT takes the first running clip and any other direction the second, so at least two
        // clips are needed.
        if(director.Dribbling_correct_direction == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.LEFT) {
            currentPlayerAnimClip = runningPlayerAnimClip[0];
        } else {
            currentPlayerAnimClip = runningPlayerAnimClip[1];
        }
        playerAnim.clip = currentPlayerAnimClip;

        player.GetComponent<SoccerPlayerAnimation>().RemoveAnimations();

		player.GetComponent<PlayerConfiguration>().SetRender(true);

		targetOnPlayer = Tools.FindTransform(player.transform, "target");

        player.transform.position = ball.transform.position;
        player.transform.forward = ball.transform.forward;
        AnimationState runningPlayerAnimationState = playerAnim[currentPlayerAnimClip.name];
        runningPlayerAnimationState.enabled = true;
        runningPlayerAnimationState.weight = 1;
        runningPlayerAnimationState.normalizedTime = 0.0f;
		// Speed 0 holds the clip on its first frame; UpdateRunningShootTimescale is the only place
		// here that changes it later.
		runningPlayerAnimationState.speed = 0;

        playerAnim.Sample();
        // Shifts the root by the gap between it and the target bone so the target lands on the
        // ball's position. With the root at the ball point P and the target at P + (0, 1, 0.5),
        // the root moves to P - (0, 1, 0.5) and the target to P.
        player.transform.position += player.transform.position - targetOnPlayer.position;
    }

    private void SetupBall() {
        ball.transform.parent = targetOnPlayer;
        ball.transform.localPosition = Vector3.zero;
    }

    private void PlayAnimation() {
        playerAnim.Play(currentPlayerAnimClip.name);
    }

    private void SetupDirector() {
		DribblingDirector director =
			GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);

        director.SetOnFinished(OnFinished);
        director.SetOnUpdateRunningShootTimescale(UpdateRunningShootTimescale);
        director.StartDirectorFromPhase(DribblingInfo.DRIBBLING_PHASE.RUNNING_SHOOT);
    }

	/// <summary>
	/// Drops the root to height 0 after that alignment; the ball is parented to the target and
	/// moves with it.
	/// </summary>
	private void SetupPosition() {
		Vector3 pos = player.transform.position;
		pos.y = 0;
		player.transform.position = pos;
	}
    #endregion

    #region timescale
    private void UpdateRunningShootTimescale(float index) {
        float timeScaleVal = runningShootTimescaleCurve.Evaluate(index);
        UpdateAnimationTimescale(timeScaleVal);
    }

    private void UpdateAnimationTimescale(float timeScaleVal) {
        SetAnimSpeed(playerAnim[currentPlayerAnimClip.name], timeScaleVal);
    }

    private void SetAnimSpeed(AnimationState animState, float speed) {
        animState.speed = speed;
    }
    #endregion
}
