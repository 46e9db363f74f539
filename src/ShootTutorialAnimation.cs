/*
 * Drives a hand-pointer tutorial that steps through animationsData as tutorial life events
 * complete. RegisterEventCompletedHandle looks up seven events by id and subscribes to their
 * completion. It also subscribes to game failures, which hide the hand. Each completion of the
 * next expected event runs NextStep. NextStep advances currIndex, enables the object so OnEnable
 * plays that step's clip, and places the hand near the ball. Update then hides the hand once the
 * player acts. A Direction step ends on a click while the direction viewer is in touch; a Tap step
 * ends when the sphere detector is hit.
 */
using UnityEngine;
using System.Collections.Generic;
using LifeEvents;

public class ShootTutorialAnimation : MonoBehaviour {
	/// <summary>
	/// The max magnitude.
	/// </summary>
	private const float maxMagnitude = 4.9f;
	
	/// <summary>
	/// Enum to use for animation step.
	/// </summary>
	public enum AnimationStep {
		Direction, Tap
	}

	/// <summary>
	/// The animations list.
	/// </summary>
	[SerializeField]
	public List<TutorialAnimationData> animationsData;

	/// <summary>
	/// The tutorial animation.
	/// </summary>
	[SerializeField] private Animation anim;

	/// <summary>
	/// Hand transform.
	/// </summary>
	[SerializeField] private Transform handTransform;
	
	/// <summary>
	/// Assigned ball radius.
	/// </summary>
	private float ballRadius;

	/// <summary>
	/// The start sqr magnitude.
	/// </summary>
	private float startSqrMagnitude = MATH_CONSTANT.FLOAT_ZERO;

	/// <summary>
	/// Index of the current animation's data.
	/// </summary>
	private int currIndex = -1;

	/// <summary>
	/// The ball position.
	/// </summary>
	private Vector3 ballHandVec, ballPosition, startPosition, startRotation;

	/// <summary>
	/// The ball anchor.
	/// </summary>
	private AnchorToObj ballAnchor = new AnchorToObj();

	/// <summary>
	/// The input direction viewer.
	/// </summary>
	private InputDirectionViewer inputDirectionViewer = null;

	/// <summary>
	/// The sphere touch detector.
	/// </summary>
	private SphereTouchDetector sphereTouchDetector;

	/// <summary>
	/// The events.
	/// </summary>
	private SoccerLifeEvent[] events = new SoccerLifeEvent[7];

	/// <summary>
	/// The event IDs.
	/// </summary>
	private string[] eventID = 
	{ 
		"TutorialIntroEventActionArrow", 
		"TutorialIntroEventActionBall", 
		"TutorialIntroEventActionPass",
		"TutorialIntroEventActionPassTap",
		"TutorialIntroEventActionLongPass",
		"TutorialIntroEventActionLongPassTap",
		"TutorialIntroEventActionEffectTap"
	};
	
	/// <summary>
	/// The subscription counter.
	/// </summary>
	private int subscriptionCounter = 0;

	/// <summary>
	/// Flag that indicate that animation has been init.
	/// </summary>
	private bool initialized = false;

	/// <summary>
	/// Init animation.
	/// </summary>
	private void Init()
	{
		// Looks up the ball's anchor and radius, and both gameplay components, only on the first
		// call; OnDestroy clears the flag.
		if (!initialized)
		{
			GameObject ball = MatchResourcesManager.Instance.GetObjectByID ("Ball");
			this.ballAnchor.Init(ball.transform);
			this.ballRadius = (ball.collider as SphereCollider).radius;
			MatchResourcesManager.Instance.ReleaseObject (ball);
			
			this.inputDirectionViewer = GameplayComponents.Instance.GetObjectComponent<InputDirectionViewer>(StaticConf.GameComponentsID.InputDirection);
			this.sphereTouchDetector = GameplayComponents.Instance.GetObjectComponent<SphereTouchDetector>(StaticConf.GameComponentsID.SphereTouchDetector);
			this.initialized = true;
		}
	}
	
	/// <summary>
	/// Plays the current animation.
	/// </summary>
	private void OnEnable()
	{
		// Indexes animationsData with currIndex, which starts at -1, so the object must stay
		// disabled until NextStep has run at least once.
		anim[this.animationsData[this.currIndex].animationClipName].speed = this.animationsData[this.currIndex].animationSpeed;
		anim.clip = anim.GetClip (this.animationsData[this.currIndex].animationClipName);
		anim.Play();
	}
	
	/// <summary>
	/// Registers the event completed handle.
	/// </summary>
	public void RegisterEventCompletedHandle()
	{
		for (int i = 0; i < this.events.Length; i++)
		{
			this.events[i] = LifeEventsManager.Instance.GetEventById(this.eventID[i]) as SoccerLifeEvent;
			if (this.events[i] != null)
			{
				// Counts only the events that were found; NextStep takes one off per step, and the
				// handler unsubscribes at zero.
				this.subscriptionCounter++;
			}
		}
		
		if (this.subscriptionCounter > 0)
		{
			LifeEventsManager.Instance.OnLifeEventCompleted += HandleOnLifeEventCompleted;
		}
		
		FootballGameEvents footballGameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		// The instance id identifies this subscriber; any failure event simply hides the hand.
		footballGameEvents.Subscribe (GetInstanceID (), GameEventsUtils.GetFlagsByEvents (GameEvent.Failure), OnGameFailedEvent);
	}
	
	/// <summary>
	/// Setups the object on ball position.
	/// </summary>
	/// 
	private void SetupPositionOnBall()
	{
		Init();
		this.ballPosition = this.ballAnchor.GetPosition();
		
		if (this.animationsData[this.currIndex].animationStep == AnimationStep.Direction)
		{
			// Direction steps put the hand on top of the ball, then shift it in local x and z by
			// the padding.
			this.startPosition = this.ballPosition + this.ballRadius * Vector3.up;
			this.transform.rotation = Quaternion.Euler(this.animationsData[this.currIndex].rotation);
			this.transform.position = this.startPosition;
			this.transform.localPosition = new Vector3(this.transform.localPosition.x + this.animationsData[this.currIndex].padding.x,
				                                       this.transform.localPosition.y,
				                                       this.transform.localPosition.z + this.animationsData[this.currIndex].padding.y);
			this.transform.localScale = new Vector3(this.animationsData[this.currIndex].scaleFactor, this.animationsData[this.currIndex].scaleFactor, this.animationsData[this.currIndex].scaleFactor);
		}
		else if (this.animationsData[this.currIndex].animationStep == AnimationStep.Tap)
		{
			Vector3 camPosition = Camera.main.transform.position;
			float distance = Vector3.Distance(this.ballPosition, camPosition);
			// Moves from the ball centre toward the camera by one radius, which lands on the ball
			// surface facing the camera. For example, radius 0.11 at distance 11 gives t = 0.01.
			this.startPosition = Vector3.Lerp (this.ballPosition, camPosition, this.ballRadius / distance);
			// Adding the camera's Euler angles keeps the configured rotation relative to the view.
			Vector3 newRotation = this.animationsData[this.currIndex].rotation + Camera.main.transform.rotation.eulerAngles;
			this.transform.rotation = Quaternion.Euler(newRotation);
			this.transform.position = this.startPosition + (Camera.main.transform.right * this.animationsData[this.currIndex].padding.x)
						+ (Camera.main.transform.up * this.animationsData[this.currIndex].padding.y);
			
			// Scale grows in proportion to camera distance, so the hand keeps roughly the same
			// apparent size for a perspective camera.
			float scale = Vector3.Distance(this.transform.position, camPosition) * this.animationsData[this.currIndex].scaleFactor;
			this.transform.localScale = new Vector3(scale, scale, scale);
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		switch (animationsData[this.currIndex].animationStep)
		{
		case AnimationStep.Direction:
			if (InputFilter.GetInstance().DetectClick()
				&& this.inputDirectionViewer.State == InputDirectionViewer.InputState.InTouch
				&& this.gameObject.activeSelf)
			{
				this.gameObject.SetActive(false);
			}
			else
			{
				// The direction viewer follows the hand only while the hand is within epsilon of
				// the start height. Otherwise the viewer is turned off.
				if (this.handTransform.position.y <= (this.startPosition.y + MATH_CONSTANT.FLOAT_EPSILON) && this.handTransform.position.y >= (this.startPosition.y - MATH_CONSTANT.FLOAT_EPSILON))
				{
					this.ballHandVec = this.handTransform.position - this.ballAnchor.GetPosition ();
					if (!this.inputDirectionViewer.InstanceActiveself)
					{
						// The distance is captured on the frame the viewer turns on, so value
						// starts at 0 there.
						this.startSqrMagnitude = this.ballHandVec.sqrMagnitude;
						this.inputDirectionViewer.InstanceSetActive(true);
					}
					// Maps the squared hand distance onto 0..1 between the start distance and
					// maxMagnitude squared (24.01). For example, with start 4 and current 14.005,
					// value = 10.005 / 20.01 = 0.5.
					float value = (this.ballHandVec.sqrMagnitude - this.startSqrMagnitude) / (maxMagnitude * maxMagnitude - this.startSqrMagnitude);
					if (value > this.animationsData[this.currIndex].powerPercentage)
					{
						// Once value passes the step's powerPercentage, the clip rewinds and the
						// drag motion starts over. With the default of 1, this happens only beyond
						// the full length.
						anim.Rewind(this.animationsData[this.currIndex].animationClipName);
					}
					
					// The viewer length is the same fraction of its MaxLength, e.g. 0.5 gives half
					// length.
					this.inputDirectionViewer.PositionateViewer(this.ballHandVec, value * this.inputDirectionViewer.MaxLength);
				}
				else if (this.inputDirectionViewer.InstanceActiveself)
				{
					this.inputDirectionViewer.InstanceSetActive(false);
				}
			}
			break;
		case AnimationStep.Tap:
			// Tap steps ignore the hand position and end as soon as the sphere touch detector
			// reports a hit.
			if (this.sphereTouchDetector.hitted)
			{
				if (this.gameObject.activeSelf)
				{
					this.gameObject.SetActive(false);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		this.inputDirectionViewer = null;
		this.initialized = false;
	}
	
	private void HandleOnLifeEventCompleted(LifeEvent nEvent, LifeEventChoice nChoice)
	{
		// Because currIndex starts at -1, the first match is against events[0]. Completions of
		// other events are ignored.
		if (this.events[this.currIndex + 1] != null && nEvent.EventUID == this.events[this.currIndex + 1].EventUID)
		{
			NextStep();
		}
		
		// Checked after every completion, so the handler unsubscribes once as many steps have run
		// as events were found.
		if (this.subscriptionCounter <= 0)
		{
			LifeEventsManager.Instance.OnLifeEventCompleted -= HandleOnLifeEventCompleted;
		}
	}
	
	/// <summary>
	/// Nexts the step.
	/// </summary>
	private void NextStep()
	{
		// Incrementing before SetActive makes OnEnable play the new step's clip.
		this.currIndex++;
		Mathf.Clamp(this.currIndex, 0, this.animationsData.Count - 1);
		this.gameObject.SetActive(true);
		this.subscriptionCounter--;
		this.SetupPositionOnBall();
		// Refreshes the hand-to-ball vector for the newly placed hand.
		this.ballHandVec = this.handTransform.position - this.ballAnchor.GetPosition();
	}
	
	/// <summary>
	/// Raises the game failed event event.
	/// </summary>
	/// <param name="nGameEvent">N game event.</param>
	/// <param name="arg2">Argument2.</param>
	private void OnGameFailedEvent(GameEvent nGameEvent, object arg2)
	{
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Serializable so each step's clip, step type, padding, rotation, scale, speed and power
	/// threshold can be set in the inspector.
	/// </summary>
	[System.Serializable]
	public class TutorialAnimationData
	{
		public string animationClipName;
		public AnimationStep animationStep;
		/// <summary>
		/// Padding x and y are added to local x and z for Direction steps, and along the camera's
		/// right and up for Tap steps.
		/// </summary>
		public Vector2 padding = Vector2.zero;
		public Vector3 rotation = Vector3.zero;
		public float scaleFactor = 1f;
		public float animationSpeed = 1f;
		public float powerPercentage = 1f;
	}
}
