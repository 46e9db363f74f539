/*
 * Test harness for one animated player. It connects SoccerPlayerAnimation to the AnimationQueue
 * and PathFinder on the same GameObject and plays its timeline each frame. It also draws on-screen
 * buttons and sliders to trigger actions, reset the transform, scrub the timeline and show the
 * name of the current animation.
 */
using UnityEngine;

/// <summary>
/// Serialized settings for one player action: the action itself, its behaviour and movement, the
/// action that follows, and the points the action aims at.
/// </summary>
[System.Serializable]
public class SoccerPlayerAnimationConfig
{
	public SoccerPlayerAnimation.Action action;
	public ActionBehavior behavior;
	public float inTime;
	public SoccerPlayerAnimation.Action nextAction;
	public int stateID;

	public Vector3 interestPoint = Vector3.zero;
	public Vector3 interestDirection = Vector3.forward;
	public ActionMovement movement = ActionMovement.RUN;
	/// <summary>
	/// By default, normalised time from 0 to 1 maps linearly onto 0 to 1.
	/// </summary>
	public AnimationCurve velocityCurve = AnimationCurve.Linear (0, 0, 1, 1);
	public Vector3 shootPoint = Vector3.zero;
}

public class SoccerPlayerAnimationStub : MonoBehaviour
{
	public Transform follow;
	public Transform ball;

	SoccerPlayerAnimation soccerPlayerAnimation;
	bool playback;
	Vector3 originalPos;
	Quaternion originalRot;
	float smoothTimeline;
	float cSpeed = 1f;

	void Start ()
	{
		soccerPlayerAnimation = gameObject.GetComponent<SoccerPlayerAnimation> ();
		// Init must come before Rewind and StartTimeline; it takes its components from the same
		// GameObject.
		soccerPlayerAnimation.Init (gameObject.GetComponent<AnimationQueue> (),
			gameObject.GetComponent<PathFinder> ());
		playback = true;
		soccerPlayerAnimation.Rewind ();
		soccerPlayerAnimation.StartTimeline ();
		// Captured once the timeline has started, so Reset can restore this pose.
		originalPos = transform.position;
		originalRot = transform.rotation;
	}
	
	void Update ()
	{
		if (playback) {
			soccerPlayerAnimation.PlayUpdate (Time.smoothDeltaTime);
		} 
		// The skinning update runs even when playback is off, so scrubbed positions are still
		// shown.
		soccerPlayerAnimation.UpdateSkinning ();
	}

	void LateUpdate ()
	{
		soccerPlayerAnimation.LateUpdateSkinning ();
	}

	void OnGUI ()
	{
		if (GUI.Button (new Rect (340, 290, 100, 50), "CELEBRATE")) {
			soccerPlayerAnimation.NextAction (SoccerPlayerAnimation.Action.CELEBRATE);
		}
		if (GUI.Button (new Rect (340, 290, 100, 50), "CELEBRATE")) {
			soccerPlayerAnimation.NextAction (SoccerPlayerAnimation.Action.DAMN);
		}
		if (GUI.Button (new Rect (340, 290, 100, 50), "LodA_SavesT2C04_LR")) {
		}

		if (GUI.Button (new Rect (340, 240, 100, 50), "LodA_BicycleKickT1C04_LL")) {
		}

		if (GUI.Button (new Rect (340, 190, 100, 50), "DebugGetUps()")) {
		}

		if (GUI.Button (new Rect (340, 140, 100, 50), "Reset")) {
			// The timeline is stopped while the transform is restored, then started again from
			// there.
			soccerPlayerAnimation.StopTimeline ();
			transform.position = originalPos;
			transform.rotation = originalRot;

			soccerPlayerAnimation.StartTimeline ();
		}

		if (GUI.Button (new Rect (340, 90, 100, 50), "Go")) {
			// Sets up a TRY action aimed at the follow transform's position and facing direction.
			soccerPlayerAnimation.config.behavior = ActionBehavior.STATIC;
			soccerPlayerAnimation.config.interestDirection = follow.forward;
			soccerPlayerAnimation.config.action = SoccerPlayerAnimation.Action.TRY;
			soccerPlayerAnimation.config.interestPoint = follow.position;
		}

		if (soccerPlayerAnimation == null) {
			return;
		}

		if (playback) {
			// While playing, the slider both shows and sets the timeline directly, and
			// smoothTimeline follows it.
			soccerPlayerAnimation.SetTimelineNormalized (GUI.HorizontalSlider (new Rect (25, 25, 500, 30), soccerPlayerAnimation.GetTimelineNormalized (), 0, 1));
			smoothTimeline = soccerPlayerAnimation.GetTimelineNormalized ();
		} else {
			smoothTimeline = GUI.HorizontalSlider (new Rect (25, 25, 500, 30), smoothTimeline, 0, 1);
			// Otherwise the timeline closes 10% of the remaining gap to the slider on each GUI
			// call; e.g. at 0.2 with the slider at 0.6, it moves to 0.24.
			soccerPlayerAnimation.SetTimelineNormalized (soccerPlayerAnimation.GetTimelineNormalized () + (smoothTimeline - soccerPlayerAnimation.GetTimelineNormalized ()) * 0.1f);
		}
		cSpeed = GUI.HorizontalSlider (new Rect (25, 5, 500, 30), cSpeed, 0.8f, 1.5f);
		GUI.Label (new Rect (0, 0, 400, 40), soccerPlayerAnimation.pathFinder.animationQueue.getCurrentAnimation ());
	}
}
