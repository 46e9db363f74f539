/*
 * Runs the dribbling quick-time sequence. It borrows the match's player, ball and first active
 * opponent, adds extra clips to their Animation components, places the opponent in front of the
 * player and gives a set of callbacks to the DribblingDirector, which then drives the sequence.
 * Through those callbacks the director starts the running and tackle clips, switches to a
 * dribbling clip in the tackle area, turns the player left or right, plays a fall, and changes
 * slow motion, clip speeds and Time.timeScale along editor curves. A randomly chosen opponent
 * tackle entry sets the correct direction, which selects the Sx or Dx running, dribbling and fall
 * clips. When the director reports the end, the ball, player and opponent are restored and
 * commandEndCallback is invoked.
 */
using UnityEngine;
using System.Collections.Generic;
using FootballManagement;
using System;
using Utils;

public class StartDribblingQTEAnimation : BaseCommand {

	/// <summary>
	/// Looked up through MatchResourcesManager during Execute_pv; every callback below assumes
	/// these are already set.
	/// </summary>
	private GameObject player;
	private GameObject ball;
	private GameObject opponent;

	/// <summary>
	/// Bones found by name under the player: the pelvis carries the visible body and the target is
	/// where the ball is parented.
	/// </summary>
	private Transform playerJTPelvis;
	private Transform targetOnPlayer;

	/// <summary>
	/// Local positions of the target and pelvis taken before any dribbling clip runs; each clip
	/// switch and RestorePlayers write them back, so the offset left by one clip does not carry
	/// into the next.
	/// </summary>
	private Vector3 targetOriginalPos;
	private Vector3 playerPelvisOriginalPos;

	[SerializeField]
	private AnimationCurve animRunningTimeScaleCurve;

	/// <summary>
	/// Index 0 is used when the correct direction is LEFT and index 1 otherwise, so at least two
	/// clips are expected.
	/// </summary>
	[SerializeField]
	private AnimationClip[] runningPlayerAnimClip;

	// Animation dribbling timeScaleCurve
	[SerializeField]
	private AnimationCurve animDribblingTimeScaleCurve;
	// Animation dribbling and rotation timescaleCurve
	[SerializeField]
	private AnimationCurve animDribblingSuccessAndRotationTimeScaleCurve;
	// Shoot timeScaleCurve
	[SerializeField]
	private AnimationCurve shootTimescaleCurve;

	// player dribbling animation
	[SerializeField]
	private PlayerAnimationInfo[] playerDribbDx;
	[SerializeField]
	private PlayerAnimationInfo[] playerDribbSx;
	[SerializeField]
	private AnimationClip fallAnimClipSx;
	[SerializeField]
	private AnimationClip fallAnimClipDx;

	/// <summary>
	/// Chosen once in Execute_pv; selects the tackle entry that sets the correct direction, the
	/// opponent placement, start time, duration and slow-motion multiplier.
	/// </summary>
	private int opponentAnimIndex;
	/// <summary>
	/// Drawn from playerDribbDx's length but also used to index playerDribbSx, so both arrays are
	/// read at the same position.
	/// </summary>
	private int playerAnimIndex;
	/// <summary>
	/// Holds the running clip first, then the dribbling clip once PlayDribblingAnimation runs; the
	/// sampling and speed methods act on whichever clip is stored here.
	/// </summary>
	private AnimationClip currentPlayerAnimClip;
	/// <summary>
	/// Set in PlayTackleAnimation; the speed methods read it, so they need the tackle clip to have
	/// started.
	/// </summary>
	private AnimationClip currentOpponentAnimClip;
	private float opponentDirSign;

	private Animation playerAnim;
	private Animation opponentAnim;

	/// <summary>
	/// The slow motion factor on difficulty level = 1
	/// </summary>
	public float minSlowMotionFactor = 30f;
	/// <summary>
	/// The slow motion factor on difficulty level = 100
	/// </summary>
	public float maxSlowMotionFactor = 20f;

	[SerializeField]
	private AnimationInfo[] tackleOpponentAnimInfo;
	[SerializeField]
	private AnimationClip shootAnimation;
	[SerializeField]
	private Vector3 dribblingExectutionOffset;
	/// <summary>
	/// Last speed pushed to both clips by UpdateAnimationTimescale; because it starts at 1, a first
	/// curve value of exactly 1 is treated as no change.
	/// </summary>
	public float currAnimSpeed = 1f;

	/// <summary>
	/// Distance along the player's forward at which the opponent is first placed, before the tackle
	/// entry's own offsets.
	/// </summary>
	private readonly float correctDistance = 17.2f;

	/// <summary>
	/// Order matters: the opponent index must exist before SetupPlayer reads its direction.
	/// SetupBall needs the target bone found in SetupPlayer, and SetupPosition needs both
	/// characters. SetupDirector wires the dispatchers that SetupPlayer and SetupOpponent added,
	/// then starts the director.
	/// </summary>
	protected override void Execute_pv() {
		opponentAnimIndex = UnityEngine.Random.Range(0, tackleOpponentAnimInfo.Length - 1);

		SetupGoal();
		SetupPlayer();
		SetupOpponent();
		SetupBall();
		SetupPosition();
		SetupDirector();
	}

	/// <summary>
	/// Starts the player's current clip and the opponent's tackle clip in the same call so both
	/// begin together.
	/// </summary>
	private void PlayAnimations() {
		playerAnim.Play(currentPlayerAnimClip.name);
		PlayTackleAnimation();
	}

	/// <summary>
	/// Registered as the director's finish callback; the scene is restored before the command
	/// runner is notified.
	/// </summary>
	void OnFinished() {
		Clean();
		commandEndCallback.Invoke();
	}

	/// <summary>
	/// Ball first, so it is detached from the player's target bone before the player's clips and
	/// pose are reset.
	/// </summary>
	private void Clean() {
		RestoreBall();
		RestorePlayers();
		RestoreOpponent();
	}

	private void SetupGoal() {
	}

	/// <summary>
	/// Keeps the player animating even when off screen and adds the running, dribbling, fall and
	/// shoot clips. It calls RemoveAnimations on SoccerPlayerAnimation, which RestorePlayers
	/// reverses with RestoreAnimations. It also records bone positions and attaches a dispatcher
	/// whose dribbling and shoot events go to the director.
	/// </summary>
	private void SetupPlayer() {
		player = MatchResourcesManager.Instance.GetObjectByID("Player");
		MatchResourcesManager.Instance.ReleaseObject(player);

		playerAnim = player.GetComponent<Animation>();
		playerAnim.cullingType = AnimationCullingType.AlwaysAnimate;

		for (int i = 0; i < runningPlayerAnimClip.Length; i++) {
			playerAnim.AddClip(runningPlayerAnimClip[i], runningPlayerAnimClip[i].name);
		}
			
		// The running clip follows the tackle entry's correct direction: LEFT takes the first
		// clip, any other value the second.
		if(tackleOpponentAnimInfo[opponentAnimIndex].GetDribblingDirection() == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.LEFT) {
			currentPlayerAnimClip = runningPlayerAnimClip[0];
		} else {
			currentPlayerAnimClip = runningPlayerAnimClip[1];
		}

		player.GetComponent<SoccerPlayerAnimation>().RemoveAnimations();

		player.GetComponent<PlayerConfiguration>().SetRender(true);

		for (int i = 0; i < playerDribbDx.Length; i++) {
			playerAnim.AddClip(playerDribbDx[i].dribblingAnimation, playerDribbDx[i].dribblingAnimation.name);
		}
		for (int i = 0; i < playerDribbSx.Length; i++) {
			playerAnim.AddClip(playerDribbSx[i].dribblingAnimation, playerDribbSx[i].dribblingAnimation.name);
		}
		playerAnim.AddClip(fallAnimClipDx, fallAnimClipDx.name);
		playerAnim.AddClip(fallAnimClipSx, fallAnimClipSx.name);
		playerAnim.AddClip(shootAnimation, shootAnimation.name);

		// Both bones are found by name; every later repositioning step relies on them.
		playerJTPelvis = Tools.FindTransform(player.transform, "jt_pelvis");
		targetOnPlayer = Tools.FindTransform(player.transform, "target");

		playerPelvisOriginalPos = new Vector3(playerJTPelvis.localPosition.x,
			playerJTPelvis.localPosition.y, playerJTPelvis.localPosition.z);

		DribblingDirector director =
			GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);

		// Animation events on the player's clips reach the director through this dispatcher;
		// RestorePlayers destroys it.
		var dribblingEvents = player.AddComponent<DribblingAnimationEventDispatcher>();
		dribblingEvents.OnDribblingFinished = director.OnDribblingFinished;
		dribblingEvents.OnDribblingFinished = director.OnDribblingFinished;
		dribblingEvents.OnShootPhaseBegin = director.OnShootPhaseBegin;
		// Integer Random.Range excludes its upper bound, so this is always a valid index into
		// playerDribbDx.
		playerAnimIndex = UnityEngine.Random.Range(0, playerDribbDx.Length);
	}

	/// <summary>
	/// Takes the first active object tagged Opponent, so at least one must exist, then releases the
	/// whole list. It adds every tackle clip, switches renderers to skinned and turns off the
	/// field's AI colliders. Its dispatcher routes the tackle-success event to the director's fall
	/// handler.
	/// </summary>
	private void SetupOpponent() {
		List<GameObject> opponentList = MatchResourcesManager.Instance.GetActiveObjectsByTag("Opponent");
		opponent = opponentList[0];
		MatchResourcesManager.Instance.ReleaseObject(opponentList.ToArray());

		opponentAnim = opponent.GetComponent<Animation>();

		for (int i = 0; i < tackleOpponentAnimInfo.Length; i++) {
			AnimationClip clip = tackleOpponentAnimInfo[i].AnimClip;
			opponentAnim.AddClip(clip, clip.name);
		}

		opponent.GetComponent<PlayerRenderersCtrl>().SetSkinned(true);

		SoccerPlayingField stadiumRef =
			GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		stadiumRef.DisableAIColliders();

		DribblingDirector director =
			GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);

		var dribblingEvents = opponent.AddComponent<DribblingAnimationEventDispatcher>();
		dribblingEvents.OnTackleSuccess = director.OnDribblingFall;

	}

	/// <summary>
	/// Parents the ball to the player's target bone with an identity local transform, so the ball
	/// follows whatever the current clip does to that bone.
	/// </summary>
	private void SetupBall() {
		ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
		MatchResourcesManager.Instance.ReleaseObject(ball);

		ball.transform.parent = targetOnPlayer;
		ball.transform.localPosition = Vector3.zero;
		ball.transform.localRotation = Quaternion.identity;
		ball.transform.localScale = Vector3.one;

		// Recorded after the ball is attached; this is the target position that every clip switch
		// and RestorePlayers put back.
		targetOriginalPos = new Vector3(targetOnPlayer.localPosition.x, targetOnPlayer.localPosition.y, targetOnPlayer.localPosition.z);
	}

	/// <summary>
	/// Worked example: a player at the origin facing +z puts the opponent at (0, 0, 17.2) facing
	/// -z. A forward offset of 2 moves it toward the player to z = 15.2, and its right axis now
	/// points along -x, so a right offset of 1 lands it at x = -1. LookAt then turns it toward the
	/// player's pivot.
	/// </summary>
	private void SetupPosition() {
		opponent.transform.position = player.transform.position;
		opponent.transform.forward = -player.transform.forward;
		opponent.transform.position += correctDistance * player.transform.forward;

		// OFFSET ORIGIN
		Vector3 frwOffsetFromOrigin = opponent.transform.forward * tackleOpponentAnimInfo[opponentAnimIndex].FrwOffsetOrigin;
		Vector3 rightOffsetFromOrigin = opponent.transform.right * tackleOpponentAnimInfo[opponentAnimIndex].RightOffsetOrigin;

		opponent.transform.position += frwOffsetFromOrigin + rightOffsetFromOrigin;

		opponent.transform.LookAt(player.transform);
	}

	/// <summary>
	/// Gives the director the arrow menu, the finish, left, right, start, fall and tackle-area
	/// callbacks, and the correct direction. It also connects both characters' event dispatchers
	/// and the timescale callbacks. Init is called only after all of these are assigned.
	/// </summary>
	private void SetupDirector() {
		DribblingDirector director =
			GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);

		director.ArrowMenuContent = UIController.Menu.GetMenuContent<UIMenu.DribblingArrowMenuContent>("DribblingArrowMenuContent".GetHashCode());

		director.SetOnFinished(OnFinished);
		director.SetLeft(OnLeft);
		director.SetRight(OnRight);
		director.SetStartDribbling(OnPlayAnimations);
		director.SetFall(OnFall);
		director.SetOnTackleArea(OnEnterTackleArea);

		director.SetDribblingCorrectDirection(tackleOpponentAnimInfo[opponentAnimIndex].GetDribblingDirection());

		// The opponent's dispatcher comes from SetupOpponent; the start and stop of the correct
		// area both go to the same director method.
		var opponentEvents = opponent.GetComponent<DribblingAnimationEventDispatcher>();
		opponentEvents.OnStartCorrectDribblingArea = director.CorrectDribblingArea;
		opponentEvents.OnStopCorrectDribblingArea = director.CorrectDribblingArea;
		opponentEvents.OnDribblingStart = director.OnTackleArea;

		var playerEvents = player.GetComponent<DribblingAnimationEventDispatcher>();
		playerEvents = player.GetComponent<DribblingAnimationEventDispatcher>();
		playerEvents.OnStartCorrectDribblingArea = director.CorrectDribblingArea;
		playerEvents.OnStopCorrectDribblingArea = director.CorrectDribblingArea;

		director.SetOnAnimationRunningTimescaleUpdate(UpdateAnimationRunningTimescale);
		director.SetOnAnimationDribblingTimescaleUpdate(UpdateAnimationDribblingTimescale);
		director.SetOnUpdateAnimationDribblingAndRotationTimescale(UpdateAnimationDribblingAndRotationTimescale);
		director.SetOnSlowMotion(SlowMotion);
		director.ResetTimescale(ResetTimescale);
		director.Init();
	}

	#region utilities
	/// <summary>
	/// Poses the player at frameTime without waiting for the next update. The state is forced fully
	/// on, and the time set afterwards overrides the normalizedTime of 0. Sample applies the pose,
	/// then the ball is put back at the target's origin. Speed is reset to 1, so any earlier
	/// slow-motion speed on this clip is dropped.
	/// </summary>
	private void PrepareBallOnTarget(float frameTime) {
		AnimationState playerAnimState = playerAnim[currentPlayerAnimClip.name];
		playerAnimState.enabled = true;
		playerAnimState.weight = 1;
		playerAnimState.normalizedTime = 0.0f;
		playerAnimState.speed = 1;
		playerAnimState.time = frameTime;
		playerAnim.Sample();

		ball.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Detaches the ball; assigning parent keeps its world position, so it stays where the target
	/// bone left it while rotation and scale are reset.
	/// </summary>
	private void RestoreBall() {
		ball.transform.parent = null;
		ball.transform.localRotation = Quaternion.identity;
		ball.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Reverses SetupPlayer: bones go back to recorded positions, clips are stopped and removed,
	/// and culling returns to renderer-based. The usual animations are restored, the default pose
	/// is sampled and the dispatcher destroyed. Unity's Destroy takes effect at the end of the
	/// frame.
	/// </summary>
	private void RestorePlayers() {
		player = MatchResourcesManager.Instance.GetObjectByID("Player");
		MatchResourcesManager.Instance.ReleaseObject(player);
		
		targetOnPlayer.localPosition = targetOriginalPos;
		playerJTPelvis.localPosition = playerPelvisOriginalPos;

		playerAnim.Stop();
		playerAnim.cullingType = AnimationCullingType.BasedOnRenderers;

		for (int i = 0; i < runningPlayerAnimClip.Length; i++) {
			playerAnim.RemoveClip(runningPlayerAnimClip[i]);
		}

		SoccerPlayerAnimation soccerPlayerAnimation = player.GetComponent<SoccerPlayerAnimation>();
		soccerPlayerAnimation.RestoreAnimations();
		soccerPlayerAnimation.SampleDefaultPose();

		for (int i = 0; i < playerDribbDx.Length; i++) {
			playerAnim.RemoveClip(playerDribbDx[i].dribblingAnimation);
		}

		for (int i = 0; i < playerDribbSx.Length; i++) {
			playerAnim.RemoveClip(playerDribbSx[i].dribblingAnimation);
		}
		playerAnim.RemoveClip(fallAnimClipDx);
		playerAnim.RemoveClip(fallAnimClipSx);

		DribblingAnimationEventDispatcher dribblingEvents = player.GetComponent<DribblingAnimationEventDispatcher>();
		UnityEngine.Object.Destroy(dribblingEvents);
	}

	/// <summary>
	/// Mirrors SetupOpponent, re-enabling the field's AI colliders, then deactivates the opponent.
	/// </summary>
	private void RestoreOpponent() {
		opponentAnim.Stop();
		for (int i = 0; i < tackleOpponentAnimInfo.Length; i++) {
			AnimationClip clip = tackleOpponentAnimInfo[i].AnimClip;
			opponentAnim.RemoveClip(clip);
		}
		
		opponent.GetComponent<PlayerRenderersCtrl>().SetSkinned(false);

		SoccerPlayingField stadiumRef =
			GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		stadiumRef.EnableAIColliders();

		opponent.SetActive(false);

		var dribblingEvents = opponent.GetComponent<DribblingAnimationEventDispatcher>();
		UnityEngine.Object.Destroy(dribblingEvents);
	}
	#endregion

	#region animations

	/// <summary>
	/// Switches the player from running to the dribbling clip on the side of the correct direction
	/// and tells the director which gesture key is correct. The root is moved under the pelvis
	/// before the pelvis and target are reset, so the body does not jump back to where the running
	/// clip began. The ball is then re-posed at time 0 and the clip played.
	/// </summary>
	private void PlayDribblingAnimation() {
		DribblingDirector director =
			GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);
		
		float frameTime = 0f;

		if(tackleOpponentAnimInfo[opponentAnimIndex].GetDribblingDirection() == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.LEFT) {
			currentPlayerAnimClip = playerDribbSx[playerAnimIndex].dribblingAnimation;
			director.SetDribblingCorrectGestureFromAnimGestureKey(playerDribbSx[playerAnimIndex].animGestureKey);
		} else {
			currentPlayerAnimClip = playerDribbDx[playerAnimIndex].dribblingAnimation;
			director.SetDribblingCorrectGestureFromAnimGestureKey(playerDribbDx[playerAnimIndex].animGestureKey);
		}
		playerAnim.Stop();

		Vector3 currentPos = GetCurrentPosition(player.transform, playerJTPelvis);
		player.transform.position = currentPos;

		playerJTPelvis.localPosition = playerPelvisOriginalPos;
		targetOnPlayer.localPosition = targetOriginalPos;

		playerAnim[currentPlayerAnimClip.name].time = frameTime;
		PrepareBallOnTarget(frameTime);

		playerAnim.Play(currentPlayerAnimClip.name);
	}

	/// <summary>
	/// Turns the player around the up axis by the left entry's rotDegrees. If that entry has a
	/// positive restart time, the player is moved under its pelvis, shifted by the entry's offsets
	/// and the current clip is restarted from that time with the ball re-posed. Otherwise only the
	/// rotation changes and the current clip continues.
	/// </summary>
	private void OnLeft() {
		Vector3 rot = player.transform.localEulerAngles;
		rot += Vector3.up * playerDribbSx[playerAnimIndex].rotDegrees;

		player.transform.localEulerAngles = rot;

		float frameTime = 0f;
		if(playerDribbSx[playerAnimIndex].PlayAnimDribblingFromFrameAfterDribblingSuccess) {

			Vector3 currentPos = GetCurrentPosition(player.transform, playerJTPelvis);
			float frwOffsetAfterAnimDrib = playerDribbSx[playerAnimIndex].FrwOffsetAfterDrib;
			float rightOffsetAfterAnimDrib = playerDribbSx[playerAnimIndex].RightOffsetAfterDrib;

			player.transform.position = currentPos;

			// The offsets use the axes after rotation: turning 90 degrees from facing +z makes
			// forward +x, so a forward offset of 1.5 moves the player 1.5 along +x.
			Vector3 frwOffsetFromOrigin = player.transform.forward * frwOffsetAfterAnimDrib;
			Vector3 rightOffsetFromOrigin = player.transform.right * rightOffsetAfterAnimDrib;
			player.transform.position += frwOffsetFromOrigin + rightOffsetFromOrigin;

			frameTime = playerDribbSx[playerAnimIndex].StartFrameAfterDribblingSuccess;

			playerAnim[currentPlayerAnimClip.name].time = frameTime;
			PrepareBallOnTarget(frameTime);

			playerAnim.Play(playerAnim[currentPlayerAnimClip.name].name);
		}
		player.transform.localEulerAngles = rot;
	}

	/// <summary>
	/// Same steps as OnLeft, using the right-side entry at the same index.
	/// </summary>
	private void OnRight() {
		Vector3 rot = player.transform.localEulerAngles;
		rot += Vector3.up * playerDribbDx[playerAnimIndex].rotDegrees;

		player.transform.localEulerAngles = rot;

		float frameTime = 0f;
		if(playerDribbDx[playerAnimIndex].PlayAnimDribblingFromFrameAfterDribblingSuccess) {

			Vector3 currentPos = GetCurrentPosition(player.transform, playerJTPelvis);
			float frwOffsetAfterAnimDrib = playerDribbDx[playerAnimIndex].FrwOffsetAfterDrib;
			float rightOffsetAfterAnimDrib = playerDribbDx[playerAnimIndex].RightOffsetAfterDrib;

			player.transform.position = currentPos;

			Vector3 frwOffsetFromOrigin = player.transform.forward * frwOffsetAfterAnimDrib;
			Vector3 rightOffsetFromOrigin = player.transform.right * rightOffsetAfterAnimDrib;
			player.transform.position += frwOffsetFromOrigin + rightOffsetFromOrigin;

			frameTime = playerDribbDx[playerAnimIndex].StartFrameAfterDribblingSuccess;

			playerAnim[currentPlayerAnimClip.name].time = frameTime;
			PrepareBallOnTarget(frameTime);

			playerAnim.Play(playerAnim[currentPlayerAnimClip.name].name);
		}
		player.transform.localEulerAngles = rot;
	}

	/// <summary>
	/// Director's start callback: poses the running clip at time 0 with the ball on the target,
	/// then plays both characters' clips.
	/// </summary>
	private void OnPlayAnimations() {
		PrepareBallOnTarget(0f);

		PlayAnimations();
	}

	/// <summary>
	/// Fall callback; OnTackleSuccess is called first, then the fall clip is played.
	/// </summary>
	private void OnFall() {
		OnTackleSuccess();

		OnFallAnimation();
	}

	/// <summary>
	/// Defaults to the right-side fall clip and rotation and switches to the left-side ones for
	/// LEFT. As in the dribbling switch, the root is moved under the pelvis before the bones are
	/// reset, then the player turns by that entry's rotDegrees.
	/// </summary>
	private void OnFallAnimation() {
		string animClipName = fallAnimClipDx.name;

		float rotDegrees = playerDribbDx[playerAnimIndex].rotDegrees;
		if(tackleOpponentAnimInfo[opponentAnimIndex].GetDribblingDirection() == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.LEFT) {
			animClipName = fallAnimClipSx.name;
			rotDegrees = playerDribbSx[playerAnimIndex].rotDegrees;
		}

		playerAnim.Stop();

		Vector3 currentPos = GetCurrentPosition(player.transform, playerJTPelvis);
		player.transform.position = currentPos;

		playerJTPelvis.localPosition = playerPelvisOriginalPos;
		Vector3 rot = player.transform.localEulerAngles;
		rot += Vector3.up * rotDegrees;
		player.transform.localEulerAngles = rot;

		targetOnPlayer.localPosition = targetOriginalPos;

		playerAnim.Play(animClipName);
	}

	private void OnEnterTackleArea() {
		PlayDribblingAnimation();
	}
		
	/// <summary>
	/// Starts the opponent's tackle clip at the entry's StartFrame, which is assigned to
	/// AnimationState.time and so is read in seconds. Before play starts, the director receives the
	/// slow-motion factor and the entry's duration.
	/// </summary>
	private void PlayTackleAnimation() {
		currentOpponentAnimClip = tackleOpponentAnimInfo[opponentAnimIndex].AnimClip;
		opponentAnim[currentOpponentAnimClip.name].time = tackleOpponentAnimInfo[opponentAnimIndex].StartFrame;

		// The main player's level is mapped onto 0..1 of the factor range; with the default
		// fields, level 50 gives Lerp(30, 20, 0.5) = 25. Lerp clamps its t, so levels above 100
		// stay at 20.
		int matchLevel = ManagementDataManager.GetInstance().MainPlayer.Data.Stats.Level;
		float slowMotionFactor = Mathf.Lerp(minSlowMotionFactor, maxSlowMotionFactor, (float)matchLevel / 100);

		DribblingDirector director =
			GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);
		director.SetSlowMotionFactor(slowMotionFactor);
		director.SetAnimationDuration(tackleOpponentAnimInfo[opponentAnimIndex].AnimationDuration);

		opponentAnim.Play(currentOpponentAnimClip.name);
	}

	private void OnTackleSuccess() {
	}

	/// <summary>
	/// Stops every player clip and keeps the body where it is, placing the root under the pelvis
	/// before the pelvis and target are reset.
	/// </summary>
	private void OnShootAnimation() {
		playerAnim.Stop();

		Vector3 currentPos = GetCurrentPosition(player.transform, playerJTPelvis);
		player.transform.position = currentPos;

		playerJTPelvis.localPosition = playerPelvisOriginalPos;
		targetOnPlayer.localPosition = targetOriginalPos;
	}

	/// <summary>
	/// Returns a root position with the pelvis's world x and z but the root's own height, so moving
	/// the root there lines it up with the body horizontally without changing its height.
	/// </summary>
	private Vector3 GetCurrentPosition(Transform parent, Transform pelvis) {
		return new Vector3(pelvis.position.x, parent.position.y, pelvis.position.z);
	}
	#endregion

	/// <summary>
	/// Director's slow-motion callback. Both clips get the tackle entry's multiplier, divided by
	/// the level-based factor when slow motion is enabled. For example, multiplier 1 and factor 25
	/// give speed 0.04, and disabling sets the speed back to 1.
	/// </summary>
	private void SlowMotion(bool enable) {
		int matchLevel = ManagementDataManager.GetInstance().MainPlayer.Data.Stats.Level;
		float slowMotionFactor = Mathf.Lerp(minSlowMotionFactor, maxSlowMotionFactor, (float)matchLevel / 100);

		float mul = tackleOpponentAnimInfo[opponentAnimIndex].AnimSpeedMultiplierOnSlowMotionArea;
		if(enable) {
			mul /= slowMotionFactor;
		}

		SetAnimSpeed(playerAnim[currentPlayerAnimClip.name], mul);
		SetAnimSpeed(opponentAnim[currentOpponentAnimClip.name], mul);
	}

	/// <summary>
	/// The running phase scales global Time.timeScale from the curve, which slows everything, not
	/// just the two clips.
	/// </summary>
	private void UpdateAnimationRunningTimescale(float index) {
		float timeScaleVal = animRunningTimeScaleCurve.Evaluate(index);

		Time.timeScale = timeScaleVal;
	}

	/// <summary>
	/// The dribbling phase scales the two clips' speeds instead and forces global time back to 1,
	/// undoing any running-phase timescale.
	/// </summary>
	private void UpdateAnimationDribblingTimescale(float index) {
		float timeScaleVal = animDribblingTimeScaleCurve.Evaluate(index);

		UpdateAnimationTimescale(timeScaleVal);

		Time.timeScale = 1f;
	}

	/// <summary>
	/// Same per-clip scaling along its own curve, leaving Time.timeScale unchanged.
	/// </summary>
	private void UpdateAnimationDribblingAndRotationTimescale(float index) {
		float timeScaleVal = animDribblingSuccessAndRotationTimeScaleCurve.Evaluate(index);

		UpdateAnimationTimescale(timeScaleVal);
	}

	private void UpdateShootTimescale(float index) {
		float timeScaleVal = shootTimescaleCurve.Evaluate(index);

		UpdateAnimationTimescale(timeScaleVal);
	}

	/// <summary>
	/// Skips the write when the value equals the last one sent, so a flat curve evaluated every
	/// frame changes nothing. Both clip states must exist, which is true once PlayTackleAnimation
	/// has set the opponent clip.
	/// </summary>
	private void UpdateAnimationTimescale(float timeScaleVal) {
		if (currAnimSpeed != timeScaleVal) {
			currAnimSpeed = timeScaleVal;

			SetAnimSpeed(playerAnim[currentPlayerAnimClip.name], timeScaleVal);
			SetAnimSpeed(opponentAnim[currentOpponentAnimClip.name], timeScaleVal);
		}
	}

	/// <summary>
	/// Director's reset callback; restores global time only and leaves clip speeds unchanged.
	/// </summary>
	private void ResetTimescale() {
		Time.timeScale = 1f;
	}

	private void SetAnimSpeed(AnimationState animState, float speed) {
		animState.speed = speed;
	}

	[Serializable]
	private class AnimationInfo {

		[SerializeField]
		private AnimationClip animClip;

		public float animSpeedMultiplierOnSlowMotionArea = 1f;

		[SerializeField]
		private float frwOffsetOrigin;
		[SerializeField]
		private float rightOffsetOrigin;
		[SerializeField]
		private DribblingInfo.DRIBBLING_CORRECT_DIRECTION correctDirection;
		[SerializeField]
		private float startFrame;
		[SerializeField]
		private float animationDuration;
		[SerializeField]
		private string description = string.Empty;

		public AnimationClip AnimClip {
			get { return this.animClip; }
		}

		public float AnimSpeedMultiplierOnSlowMotionArea {
			get { return this.animSpeedMultiplierOnSlowMotionArea; }
		}

		public float FrwOffsetOrigin {
			get { return this.frwOffsetOrigin; }
		}

		public float RightOffsetOrigin {
			get { return this.rightOffsetOrigin; }
		}

		public DribblingInfo.DRIBBLING_CORRECT_DIRECTION GetDribblingDirection() {
			return correctDirection;
		}

		public float StartFrame {
			get { return this.startFrame; }
		}

		public string Description {
			get { return this.description; }
		}

		public float AnimationDuration {
			get { return this.animationDuration; }
			set { this.animationDuration = value; }
		}
	}

	[Serializable]
	private class PlayerAnimationInfo {

		[SerializeField]
		public AnimationClip dribblingAnimation;
		[SerializeField]
		public string animGestureKey;

		// Could be negative. Means the dribblingAnimation will be playerd from frame = 0
		[SerializeField]
		private float startFrameAfterDribblingSuccess;
		public float rotDegrees;
		[SerializeField]
		private float frwOffsetAfterDrib;
		[SerializeField]
		private float rightOffsetAfterDrib;

		public float StartFrameAfterDribblingSuccess {
			get { return this.startFrameAfterDribblingSuccess; }
		}

		/// <summary>
		/// Only strictly positive times count; for 0 or below, OnLeft and OnRight apply the
		/// rotation alone.
		/// </summary>
		public bool PlayAnimDribblingFromFrameAfterDribblingSuccess {
			get { return StartFrameAfterDribblingSuccess > 0f; }
		}

		public float FrwOffsetAfterDrib {
			get { return this.frwOffsetAfterDrib; }
		}

		public float RightOffsetAfterDrib {
			get { return this.rightOffsetAfterDrib; }
		}
	}
}
