using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class AnimationQueue : MonoBehaviour {

	private const int				MAX_ANIMATION_LIBRARIES											=				16;

	private const int				IKIterations													=				6;							// Times the IK chain iterates

	public struct					QueueData {

		public string				name;
		public float				preInterpolation;			// Interpolation time with previous animation
		public float				postInterpolation;		// Interpolation time with next animation
		public float				speed;					// Animation speed
		public	Quaternion			rotation;				// Rotation to be applied to the clip
		public	Vector3				offset;

		public float				cut;
		public Vector3				cutGlobalPosition;
		public Quaternion			cutGlobalRotation;
	};

	[HideInInspector] public		List<QueueData> queueData;

	[HideInInspector] public								List<Vector3> queuePath;
	[HideInInspector] public								List<Quaternion> queuePathRotation;
	[HideInInspector] public								List<float> queuePathTime;
	[HideInInspector] public								List<int> queuePathTag;

	public int						animationLibraryID;

	// Static container of animations
	public static AnimationDataLibrary[] animationLibraries;				// Animation library
	private static bool[] animationDataNeeded = new bool[MAX_ANIMATION_LIBRARIES];	// Flag for generating animation library data

	// Rig
	public							Transform rigRoot;
	public							Transform mover;
	public							Transform target;
	public							Transform spine;
	public							Transform head;
	public							Transform rightHand;
	public							Transform rightElbow;
	public							Transform rightShoulder;
	public							Transform leftHand;
	public							Transform leftElbow;
	public							Transform leftShoulder;
	public							Transform lookAt;
	private							Transform[] rigList;

	private							Vector3[] rigPositionBuffer;
	private							Quaternion[] rigRotationBuffer;

	private							Vector3[] rigPositionTarget;
	private							Quaternion[] rigRotationTarget;

	private							Vector3[] rigPositionDefault;
	private							Quaternion[] rigRotationDefault;

	private							int rigBonesCount;
	
	[HideInInspector] public		Vector3 startPosition;
	[HideInInspector] public		Quaternion startRotation;

	// Inverse Kinematics
	public enum IKLimb {
		NONE,
		RIGHTHAND,
		LEFTHAND,
		BOTHHANDS,
		RIGHTFOOT,
		LEFTFOOT,
		HEAD
	}
	
	public							Transform rightFoot;
	public							Transform rightKnee;
	public							Transform rightAnkle;
	public							Transform leftFoot;
	public							Transform leftKnee;
	public							Transform leftAnkle;
	public							Transform legsIKPoint;

	// Dictionary containing animation and IKLimb tag
	private static					Dictionary<string, bool> animationChangeFoot = new Dictionary<string, bool>();

	public static					bool forceNoInterpolation = false;						// Has priority over interpolation order
	private bool					needInterpolation;
	private int						interpolationIndex = -1;
	private float					interpolationFrameNormalized = 0f;
	[HideInInspector] public		int currentPathIndex;
	[HideInInspector] public		int lastPathIndex;
	private float					interpolationTime;
	private	float					timelineInternal;
	private bool					playback;
	private float					lastNormalizedTime;
	[HideInInspector] public		bool smoothTimeline;
	[HideInInspector] public		float smoothTimelineFactor = 0.3f;
	[HideInInspector] public		float pathTimeNormalized;
	private float checkQueueLength;
	private int checkQueueCount;
	[HideInInspector] public		int pathLock;
	private float					animationMayaFramerate = 120f;
	private static bool				InverseKinematicsEnabled = true;
	private float					IKWeight;
	public static float				speed = 1f;

	// Improved animation index through hash, faster search
	private static Dictionary<string,int>				animationHash = new Dictionary<string, int>();

	private Vector3					globalOffset = Vector3.zero;

	// Renderer
	private Renderer				thisRenderer;

	// For curve saving when needed (enables/disables only idle and baseblend layers)
	[HideInInspector] public		float defaultRigBlending;

	// For delegate animation events
	private Action<AI.AnimationEventInfo>			onEventPrepare;
	private Action<AI.AnimationEventInfo>			onEvent;

	// For the first rig injection
	private static bool firstRigSetup = true;

	// Head look at system
	public struct					JointSample {
		public string animationName;
		public Vector3 position;
		public Quaternion rotation;
	}
	private JointSample[]			samples;
	private Quaternion[]			headLookAt;
	private Vector3[]				headLookAtPoint;
	private Quaternion[]			headLookAtResult;
	private Quaternion[]			headDelta;
	private Vector3					headForward = new Vector3(-.15f, 1f, 0f).normalized;
	private Vector3 lookAtBuffer = Vector3.zero;

	public float					pathGenerated;

	public AnimationQueue() {

		queueData = new List<QueueData>();

		queuePath = new List<Vector3>();
		queuePathRotation = new List<Quaternion>();
		queuePathTime = new List<float>();
		queuePathTag = new List<int>();

		interpolationIndex = -1;

		smoothTimelineFactor = .3f;

		animationMayaFramerate = 120.0f;

		globalOffset = Vector3.zero;
	}

	public void Play() {

		if(playback) return;

		needInterpolation = false;

		playback = true;

		animation.Stop();
		animation.Rewind();
	}

	public void Stop() {
		
		if(!playback)
			return;

		playback = false;

		animation.Stop();

		needInterpolation = false;
		interpolationIndex = -1;

		selectedQueue = -1;
	}

	public void UpdateRig() {
		
		// Get current path index
		currentPathIndex = 0;
		pathTimeNormalized = 0f;
		for(int i = 0; i < queueData.Count; i++) {
			// queuePathTime holds one more entry than queueData (the start point plus one end time
			// per clip), so i + 1 is always in range while both lists stay in step. The last
			// matching segment wins; at time 0 no segment matches and index 0 is used.
			if(timelineInternal > queuePathTime[i] && timelineInternal <= queuePathTime[i + 1]) {
				currentPathIndex = i;
			}
		}
		
		// Current animation name
		string currentAnimationName = queueData[currentPathIndex].name;
		
		// Fetch animation data
		AnimationDataLibrary currentLibrary = animationLibraries[animationLibraryID];
		int currentIndex = animationHash[currentAnimationName];
		AnimationData animData = currentLibrary.animationData[currentIndex];

		// Animation length and normalize time + speed + clamp
		float animationLength = animData.length;
		float animationStightMargin = 0.001f;
		// Normalizes the elapsed time in this path segment into clip time. Example: clip length 2
		// s, speed 1, cut 1, 0.5 s into the segment gives 0.25. Speed scales the result up, so a
		// sped-up clip reaches the end of its range sooner, and a cut clip ends at its cut point.
		pathTimeNormalized = ((timelineInternal - queuePathTime[currentPathIndex]) / animationLength) * queueData[currentPathIndex].speed;
		// The clamp keeps sampling inside the clip by 0.001 on each end, so a looping or clamped
		// wrap mode never snaps to the other end at exactly 0 or 1.
		pathTimeNormalized = Mathf.Clamp(pathTimeNormalized, animationStightMargin, 1f - animationStightMargin);
	
		// Events are checked before the visibility early-out, so kicks and catches still fire for
		// players that are off-screen.
		CheckEventLaunch(pathTimeNormalized);

		// Include renderer check, is required to be visible to animate motors
		if(thisRenderer != null && !thisRenderer.isVisible ) return;

		// Set interpolation flag							<<INTERPOLATION_SYSTEM>>
		needInterpolation = false;
		interpolationIndex = -1;

		// Check if we are in a animation and interpolation window
		if(currentPathIndex < queueData.Count - 1) {
			// The next clip's blend window opens preInterpolation seconds before the boundary.
			// Example: boundary at 3.0 s with pre 0.2 and post 0.2 opens at 2.8 s, and at 2.9 s
			// interpolationTime is 0.1 / 0.4 = 0.25.
			if(timelineInternal >= queuePathTime[currentPathIndex + 1] - queueData[currentPathIndex + 1].preInterpolation) {

				// Set play/enable flags for the interpolation animation
				interpolationFrameNormalized = 0;
				interpolationIndex = currentPathIndex + 1;

				// Interpolation time is 0-1, and corresponds to (current, i + 1)
				interpolationTime = (timelineInternal - (queuePathTime[currentPathIndex + 1] - queueData[currentPathIndex + 1].preInterpolation)) / 
					(queueData[currentPathIndex + 1].preInterpolation + queueData[currentPathIndex + 1].postInterpolation);

				needInterpolation = true;
			}
		}
		
		// This check runs after the forward check, so inside the first postInterpolation seconds
		// of a clip the backward blend toward the previous clip's last frame replaces any forward
		// blend that was set above.
		if(currentPathIndex > 0) {
			if(timelineInternal <= queuePathTime[currentPathIndex] + queueData[currentPathIndex].postInterpolation) {
				// Set play/enable flags for the interpolation animation
				interpolationFrameNormalized = queueData[currentPathIndex - 1].cut - 0.001f;
				interpolationIndex = currentPathIndex - 1;
				
				// Interpolation time is 0-1, and corresponds to (i - 1, current)
				interpolationTime = (timelineInternal - (queuePathTime[currentPathIndex] - queueData[currentPathIndex].preInterpolation));
				interpolationTime /= queueData[currentPathIndex].preInterpolation + queueData[currentPathIndex].postInterpolation;

				// Reverse interpolation time
				interpolationTime = 1 - interpolationTime;

				// Flip the interpolation
				needInterpolation = true;
			}
		}

		// Disable interpolation when path is ended
		if(currentPathIndex >= queueData.Count)
			needInterpolation = false;

		// Enforce no interpolation system
		if(forceNoInterpolation)
			needInterpolation = false;

		// Apply path point transformation
		ApplyPathTransformation(currentPathIndex, pathTimeNormalized);

		// Sample animation
		SampleAnimation(currentAnimationName, pathTimeNormalized);

		// The path length and the clip count are recorded so that ApplyBlendings can tell whether
		// the queue changed between this sample and the blend, and skip blending against stale
		// data.
		checkQueueLength = GetPathTime();
		checkQueueCount = queueData.Count;

		ApplyBlendings();
	}

	/// <summary>
	/// Places the character at the start of its path segment. Rotation is set before position, and
	/// any hand-set clip offset is then added gradually through the clip.
	/// </summary>
	private void ApplyPathTransformation(int pathIndex, float pathTimeNormalized) {

		// Rotation correction
		transform.rotation = queuePathRotation[pathIndex];

		// Position correction
		transform.position = queuePath[pathIndex] + globalOffset;
		if(queueData[pathIndex].offset.x != 0f || queueData[pathIndex].offset.y != 0f || queueData[pathIndex].offset.z != 0f)
			ApplyPathOffsetCorrection(pathIndex, pathTimeNormalized);
	}

	/// <summary>
	/// Spreads a clip's manual offset across its playback. When the clip has a target event and is
	/// not cut, the whole offset is reached by the target time. Example: target at 0.5 s in a 1 s
	/// clip means the offset is complete at normalized 0.5 and then held there.
	/// </summary>
	private void ApplyPathOffsetCorrection(int pathIndex, float normalizedInterpolation) {

		float animationTargetTime = getAnimationTargetTime(queueData[pathIndex].name);
		if(animationTargetTime > 0.001f) {
			if(queueData[pathIndex].cut == 1) {
				float percent = animationTargetTime / animationLibraries[animationLibraryID].animationData[animationHash[queueData[pathIndex].name]].length;
				normalizedInterpolation /= percent;
				normalizedInterpolation = Mathf.Clamp(normalizedInterpolation, 0, 1);
				transform.position += queueData[pathIndex].offset * normalizedInterpolation;
			} else {
				transform.position += queueData[pathIndex].offset * normalizedInterpolation;
			}
		} else {
			transform.position += queueData[pathIndex].offset * normalizedInterpolation;
		}
	}

	/// <summary>
	/// Takes a snapshot of the pose currently sampled. The root is stored in world space and every
	/// other bone as local position plus world rotation, which is the layout the blending functions
	/// expect.
	/// </summary>
	public void SaveFirstRig() {

		// Save first rig
		rigPositionTarget[0] = rigList[0].position;
		rigRotationTarget[0] = rigList[0].rotation;
	
		for(int i = 1; i < rigList.Length; i++) {

			rigPositionTarget[i] = rigList[i].localPosition;
			rigRotationTarget[i] = rigList[i].rotation;
		}
	}

	public void SaveDefaultRig() {
		
		// Starting above 1 keeps the idle blend at full weight for a short time before it starts
		// to fade at 5 per second (about 0.22 s in total).
		defaultRigBlending = 1.1f;

		// Save first rig
		rigPositionDefault[0] = rigList[0].position;
		rigRotationDefault[0] = rigList[0].rotation;
		
		for(int i = 1; i < rigList.Length; i++) {
			rigPositionDefault[i] = rigList[i].localPosition;
			rigRotationDefault[i] = rigList[i].rotation;
		}
	}

	public void SaveSecondRig() {
		rigPositionBuffer[0] = rigList[0].position;
		rigRotationBuffer[0] = rigList[0].rotation;
		
		for(int i = 1; i < rigList.Length; i++) {
			rigPositionBuffer[i] = rigList[i].localPosition;
			rigRotationBuffer[i] = rigList[i].rotation;
		}
	}

	public void LateRigUpdate() {
	}

	/// <summary>
	/// Blends the pose sampled in UpdateRig toward a neighbouring clip and then toward the saved
	/// idle pose. It must run after UpdateRig in the same frame.
	/// </summary>
	public void ApplyBlendings() {
		
		if(thisRenderer != null && !thisRenderer.isVisible) return;
		
		// Wait for queue data
		if(queueData.Count < 1)
			return;
		
		// To avoid late fixed update animation shifting
		if(checkQueueLength != GetPathTime() || checkQueueCount != queueData.Count) {
			return;
		}
		
		// Apply interpolation if needed								<<INTERPOLATION_SYSTEM>>
		if(needInterpolation) {

			// Save first rig
			SaveFirstRig();

			int currentInterpolationIndex = interpolationIndex;
			float currentInterpolationNormalizedTime = Mathf.Clamp(interpolationFrameNormalized, 0, 1);

			// Apply path correction for interpolation
			ApplyPathTransformation(interpolationIndex, currentInterpolationNormalizedTime);

			// Setup animation
			string animName = queueData[currentInterpolationIndex].name;
			SampleAnimation(animName, currentInterpolationNormalizedTime);

			// Save second rig
			SaveSecondRig();

			// Interpolate rigs and set pose
			rigBonesCount = 0;
			// The clamp keeps both poses contributing a tiny amount even at the ends of the
			// window.
			RigHierarchyInterpolationTimeline(rigRoot, Mathf.Clamp(interpolationTime, 0.0001f, 0.9999f));
		}

		if(defaultRigBlending > 0) {

			float interp = Mathf.Clamp(defaultRigBlending, 0.0001f, 0.9999f);

			// Interpolate initial rig with idle
			RigHierarchyInterpolationFromIdle(interp);

			if(defaultRigBlending < 0)
				defaultRigBlending = 0;

			// The blend fades by 5 per second of frame time. The clamp check above runs before
			// this subtraction, so the value may end slightly below zero until the next call.
			defaultRigBlending -= Time.deltaTime * 5f;
		}
	}

	/// <summary>
	/// Evaluates one clip at a fixed normalized time with speed 0 and disables its state afterward,
	/// so the clip never advances by itself and only this call poses the rig.
	/// </summary>
	public void SampleAnimation(string anim, float normalizedTime) {
		
		AnimationState aniState = animation[anim];
		aniState.enabled = true;
		aniState.weight = 1.0f;
		aniState.normalizedTime = normalizedTime;
		aniState.speed = 0;
		animation.Sample();
		aniState.enabled = false;	
	}

	private void RigHierarchyInterpolationFromIdle(float interp) {

		rigList[0].position = Vector3.Lerp(rigList[0].position, rigPositionDefault[0], interp);
		rigList[0].rotation = Quaternion.Lerp(rigList[0].rotation, rigRotationDefault[0], interp);
		
		for(int i = 1; i < rigList.Length; i++) {

			rigList[i].localPosition = Vector3.Lerp(rigList[i].localPosition, rigPositionDefault[i], interp);
			rigList[i].rotation = Quaternion.Lerp(rigList[i].rotation, rigRotationDefault[i], interp);
		}
	}

	public void InterpolateFirstAndSecondRig(float interp) {
		// Clamp values
		rigBonesCount = 0;
		RigHierarchyInterpolationTimeline(rigRoot, Mathf.Clamp(interp, 0.0001f, 0.9999f));
	}

	/// <summary>
	/// Depth-first count. It must visit bones in the same order as RigHierarchyAssign, because the
	/// arrays are sized from this count.
	/// </summary>
	private void RigHierarchyCount(Transform root) {
		
		rigBonesCount++;
		foreach(Transform child in root) {
			RigHierarchyCount(child);
		}
	}

	private void RigHierarchyAssign(Transform root) {
		
		rigList[rigBonesCount] = root;
		rigBonesCount++;
		foreach(Transform child in root) {
			RigHierarchyAssign(child);
		}
	}

	private void RigHierarchyInterpolationTimeline(Transform root, float interpolationValue) {
		
		// Goes from the first saved pose (value 0) to the second saved pose (value 1). The root
		// parameter is unused because the flat rigList already covers the hierarchy.
		rigList[0].position = Vector3.Lerp(rigPositionTarget[0], rigPositionBuffer[0], interpolationValue);
		rigList[0].rotation = Quaternion.Slerp(rigRotationTarget[0], rigRotationBuffer[0], interpolationValue);
		
		for(int i = 1; i < rigList.Length; i++) {
			
			rigList[i].localPosition = Vector3.Lerp(rigPositionTarget[i], rigPositionBuffer[i], interpolationValue);
			rigList[i].rotation = Quaternion.Slerp(rigRotationTarget[i], rigRotationBuffer[i], interpolationValue);
		}
	}

	/// <summary>
	/// Replaces the rotation of every path point from the current one onward with a facing toward
	/// the given point. The argument is treated as a direction, not as a world position relative to
	/// the character.
	/// </summary>
	public void LookAt(Vector3 point) {
		// Retrieve the headToBallDirection
		Vector3 headToBallDirection = point;
		headToBallDirection = headToBallDirection.normalized;
		
		Quaternion lookAtOrientation = Quaternion.LookRotation(headToBallDirection, Vector3.up);

		// Substitute all rotations towards ball
		for(int i = currentPathIndex; i < queuePathRotation.Count; i++) {
			queuePathRotation[i] = lookAtOrientation;
			Debug.Log(name);
			Debug.Log("LookAt : rotation  : " + lookAtOrientation);
		}
	}

	/// <summary>
	/// Builds a copy of the curve with tangents that follow straight lines between neighbouring
	/// keys. The end keys get a tangent of 0 on their open side. Two keys at the same time divide
	/// by zero.
	/// </summary>
	public static AnimationCurve LinearCurve(AnimationCurve curve) {
		AnimationCurve correctedCurve = new AnimationCurve();
		for(int i = 0; i < curve.keys.Length; i++)
		{
			float inTangent = 0;
			float outTangent = 0;
			if(i != 0) {
				Vector2 currentPoint, previousPoint, diff;
				previousPoint.x = curve.keys[i-1].time;
				previousPoint.y = curve.keys[i-1].value;
				
				currentPoint.x = curve.keys[i].time;
				currentPoint.y = curve.keys[i].value;
				
				diff = currentPoint - previousPoint;
				inTangent = diff.y /diff.x;
			}
			if(i != curve.keys.Length-1) {
				
				Vector2 currentPoint, nextPoint, diff;
				
				currentPoint.x = curve.keys[i].time;
				currentPoint.y = curve.keys[i].value;
				
				nextPoint.x = curve.keys[i+1].time;
				nextPoint.y = curve.keys[i+1].value;
				
				diff = nextPoint - currentPoint;
				outTangent = diff.y /diff.x;
			}
			Keyframe keyFrame = curve[i];
			keyFrame.inTangent = inTangent;
			keyFrame.outTangent = outTangent;
			
			correctedCurve.AddKey(keyFrame);
		}
		return correctedCurve;
	}

	public System.Action<AI.AnimationEventInfo> OnEvent {
		set {
			onEvent = value;
		}
	}

	public System.Action<AI.AnimationEventInfo> OnEventPrepare {
		set {
			onEventPrepare = value;
		}
	}

	/// <summary>
	/// Runs once per UpdateRig. It raises the prepare callback when a new path segment starts, and
	/// raises the event callback once the playhead crosses a clip's target time.
	/// </summary>
	private void CheckEventLaunch(float pathTimeNormalized) {

		string animName = queueData[currentPathIndex].name;
		float animLength = animationLibraries[animationLibraryID].animationData[animationHash[animName]].length;
		// Slack equals clip length divided by 120, which fires the event slightly early. Example:
		// a 1.2 s clip gives 0.01, which is subtracted from the normalized target time.
		float eventSlack = (animationLibraries[animationLibraryID].animationData[animationHash[animName]].length / animationMayaFramerate);
		float fromTargetTime = getAnimationTargetTime(queueData[currentPathIndex].name);

		if(currentPathIndex != lastPathIndex) {

			bool forceEvent = false;

			// Check if killer queue
			if(selectedQueue == GetInstanceID()) {
				if(getAnimationTargetType(queueData[currentPathIndex].name) == (int)SoccerPlayerAnimation.TargetActionType.CELEBRATE || getAnimationTargetType(queueData[currentPathIndex].name) == (int)SoccerPlayerAnimation.TargetActionType.DAMN) {
					forceEvent = true;
				}
			}

			if(fromTargetTime > 0 || forceEvent) {

				// Launch event
				AI.AnimationEventInfo ani = new AI.AnimationEventInfo();
				
				ani.actionType = (SoccerPlayerAnimation.TargetActionType)animationLibraries[animationLibraryID].animationData[animationHash[queueData[currentPathIndex].name]].targetType;
				ani.ForTargetTime = animationLibraries[animationLibraryID].animationData[animationHash[queueData[currentPathIndex].name]].targetTime;
				ani.AnimationTime = animationLibraries[animationLibraryID].animationData[animationHash[queueData[currentPathIndex].name]].length;

				// The clip target is stored relative to the mover, so it is rotated and moved by
				// the segment's path start to get a world position.
				Vector3 converted = (queuePathRotation[currentPathIndex] * getAnimationTarget(animationHash[queueData[currentPathIndex].name]));
				converted += queuePath[currentPathIndex];
				ani.localTargetPosition = converted;

				if(onEventPrepare != null) {
					onEventPrepare(ani);
				}
			}
		}

		// Updated every call, so a segment change is detected only once.
		lastPathIndex = currentPathIndex;

		if(fromTargetTime > 0) {

			float normalizedTargetTime = fromTargetTime / animLength;
			
			// The event fires when the adjusted target time falls between the previous and current
			// normalized times. lastNormalizedTime only updates for clips that have a target, so
			// it can hold a value from an earlier clip when a new one starts.
			if((normalizedTargetTime - eventSlack) >= lastNormalizedTime && (normalizedTargetTime - eventSlack) <= pathTimeNormalized) {

				// Launch event
				AI.AnimationEventInfo ani = new AI.AnimationEventInfo();

				ani.actionType = (SoccerPlayerAnimation.TargetActionType)animationLibraries[animationLibraryID].animationData[animationHash[queueData[currentPathIndex].name]].targetType;
				ani.ForTargetTime = animationLibraries[animationLibraryID].animationData[animationHash[queueData[currentPathIndex].name]].targetTime;
				ani.AnimationTime = animationLibraries[animationLibraryID].animationData[animationHash[queueData[currentPathIndex].name]].length;
				
				Vector3 converted = (queuePathRotation[currentPathIndex] * getAnimationTarget(animationHash[queueData[currentPathIndex].name]));
				converted += queuePath[currentPathIndex];
				ani.localTargetPosition = converted;
				
				if(onEvent != null) {
					onEvent(ani);
				}
			}
			lastNormalizedTime = pathTimeNormalized;
		}
	}

	/// <summary>
	/// Pulls the clip's target limb toward the point. The weight rises over 0.05 s before the
	/// target time, holds at full for 0.1 s after it, then falls over 0.05 s. force overrides the
	/// limb and the weight and ramps in over the first 10% of the clip. checkClipRange false means
	/// full weight.
	/// </summary>
	public void ApplyIK(bool force, IKLimb forcedLimb, bool checkClipRange, Vector3 point) {
		
		// Avoid springboard invalid value
		if(currentPathIndex >= queueData.Count)
			return;
		
		if(InverseKinematicsEnabled) {
			
			// Get current animation
			string currentAnim = queueData[currentPathIndex].name;

			int currentAnimIndex = getAnimationDataIndex(currentAnim);
			float animTargetTime = getAnimationTargetTime(currentAnim);

			// IK activation constants
			float ikActivationTime = 0.05f;				// Time pre apply IK
			float ikFullActivation = 0.1f;				// Post IK delay
			float ikDeactivationTime = 0.05f;			// Post IK time to full deactivation
			
			// Check for valid target time
			if(animTargetTime > 0.01f || force) {
				
				// Generate IK weight function
				IKWeight = ((pathTimeNormalized * animationLibraries[animationLibraryID].animationData[animationHash[currentAnim]].length) - animTargetTime);
				
				if(IKWeight < 0) {
					// Before the target the value becomes a distance ratio. After the 1 - x flip,
					// weight is 0 when 0.05 s or more early, 0.5 when 0.025 s early, and 1 at the
					// target.
					IKWeight = Mathf.Abs(IKWeight) / ikActivationTime;
				} else if(IKWeight < ikFullActivation) {
					// Zero here becomes full weight after the flip, so the limb stays fully on
					// target for 0.1 s.
					IKWeight = 0;
				} else {
					IKWeight = (IKWeight - ikFullActivation) / ikDeactivationTime;
				}
				// Clamp
				IKWeight = Mathf.Clamp(IKWeight, 0f, 1f);
				
				// Loose popping
				IKWeight = 1f - IKWeight;
				
				// Check for forcing the variable to maximum but not to end animation
				if(force) {
					IKWeight = 1;
					
					// Loose popping
					if(pathTimeNormalized < 0.1f) {
						IKWeight = pathTimeNormalized / 0.1f;
					}
				}
				
				// Check for disabling clip range
				if(!checkClipRange)
					IKWeight = 1;
				
				// Proceed
				if(IKWeight != 0) {
					
					// Default IK for target target
					Vector3 localTarget = target.position;
					
					// Check for force IK limb
					IKLimb targettingLimb = animationLibraries[animationLibraryID].animationData[currentAnimIndex].targetLimb;
					if(force) {
						targettingLimb = forcedLimb;
					}

					// IK goes to the given point
					localTarget = point;
					
					// Do IK for desired animation's force
					if(targettingLimb == IKLimb.RIGHTFOOT) {

						// Pole hint: the elbow or knee is pushed toward this direction before the
						// solve, which sets which way the joint bends.
						Vector3 footIKUpVector = rigRoot.forward + rigRoot.up; // lanzamientos
						ApplyInverseKinematics(
								rightAnkle,
								rightKnee,
								rightFoot,
								localTarget,
							footIKUpVector, 
							IKWeight);
					}
					
					if(targettingLimb == IKLimb.LEFTFOOT) {
						
						Vector3 footIKUpVector = rigRoot.forward + rigRoot.up; // lanzamientos
						ApplyInverseKinematics(
								leftAnkle,
								leftKnee,
								leftFoot,
								localTarget,
							footIKUpVector, 
							IKWeight);
					}
					
					if(targettingLimb == IKLimb.RIGHTHAND) {
						
						Vector3 handIKUpVector = -rigRoot.forward - rigRoot.up + rigRoot.right; // lanzamientos
						ApplyInverseKinematics(
							rightShoulder,
							rightElbow,
							rightHand,
							localTarget,
							handIKUpVector,
							IKWeight);
					}
					
					if(targettingLimb == IKLimb.LEFTHAND) {

						Vector3 handIKUpVector = -rigRoot.forward - rigRoot.up - rigRoot.right; // lanzamientos
						ApplyInverseKinematics(
							leftShoulder,
							leftElbow,
							leftHand,
							localTarget,
							handIKUpVector,
							IKWeight);
					}
					
					if(targettingLimb == IKLimb.BOTHHANDS) {
						
						Vector3 handIKUpVector = -rigRoot.forward - rigRoot.up * 2.5f + rigRoot.right * 1.5f; // lanzamientos

						// The two hands are spread 0.13 to each side of the point and set slightly
						// down and back, so they do not meet at one spot.
						ApplyInverseKinematics(rightShoulder, rightElbow, rightHand, localTarget + rigRoot.right * 0.13f + rigRoot.up * -0.1f +  rigRoot.forward * -0.1f, handIKUpVector, IKWeight);
						
						handIKUpVector = -rigRoot.forward - rigRoot.up * 2.5f - rigRoot.right * 1.5f; // lanzamientos
						
						ApplyInverseKinematics(leftShoulder, leftElbow, leftHand, localTarget + rigRoot.right * -0.13f + rigRoot.up * -0.1f +  rigRoot.forward * -0.1f, handIKUpVector, IKWeight);
						
						// Look hands at oposite hand directions for dribbling bias
						Quaternion startOriginal = rightHand.rotation;
						// After the IK, each hand is turned to face the other hand, blended by the
						// same weight so the turn fades in and out with the reach.
						Vector3 newForward = (rightHand.position - leftHand.position).normalized;
						
						rightHand.LookAt(rightHand.position + rigRoot.up - rigRoot.forward, newForward);
						
						// Leave some degrees of freedom before full rotation in weight function
						rightHand.rotation = Quaternion.Slerp(startOriginal, rightHand.rotation, IKWeight);
						
						Quaternion leftOriginal = leftHand.rotation;
						newForward = (leftHand.position - rightHand.position).normalized;
						leftHand.LookAt(rightHand.position + rigRoot.up - rigRoot.forward, newForward);
						
						// Leave some degrees of freedom before full rotation in weight function
						leftHand.rotation = Quaternion.Slerp(leftOriginal, leftHand.rotation, IKWeight);
					}
				}
			}
		}
	}

	/// <summary>
	/// Same limb selection as ApplyIK, but uses the given weight directly. It aims at the shared
	/// ball object when one is found, and otherwise at the target transform.
	/// </summary>
	public void ForceApplyIK(bool force, IKLimb forcedLimb, float forcedWeight) {
		
		// Avoid springboard invalid value
		if(currentPathIndex >= queueData.Count)
			return;
		
		if(InverseKinematicsEnabled) {
			
			// Get current animation
			string currentAnim = queueData[currentPathIndex].name;
			
			int currentAnimIndex = getAnimationDataIndex(currentAnim);
			
			IKWeight = forcedWeight;
			
			// Proceed
			if(IKWeight != 0) {
				
				// Default IK for target target
				Vector3 localTarget = target.position;

				// Find Ball in match resource manager
				GameObject ballFound = MatchResourcesManager.Instance.GetObjectByID("Ball");
				
				// Check for force IK limb
				IKLimb targettingLimb = animationLibraries[animationLibraryID].animationData[currentAnimIndex].targetLimb;

				if(force) {
					targettingLimb = forcedLimb;
				}

				if(ballFound != null) {
					
					// To have a reliable ball point during custom animations
					localTarget = ballFound.transform.position;
					
					// The ball is handed back to the manager right after its position is read, and
					// no reference to it is kept.
					MatchResourcesManager.Instance.ReleaseObject(ballFound);
				}
				
				// Do IK for desired animation's force
				if(targettingLimb == IKLimb.RIGHTFOOT) {
					
					Vector3 footIKUpVector = rigRoot.forward + rigRoot.up; // lanzamientos
					ApplyInverseKinematics(
						rightAnkle,
						rightKnee,
						rightFoot,
						localTarget,
						footIKUpVector, 
						IKWeight);
				}
				
				if(targettingLimb == IKLimb.LEFTFOOT) {
					
					Vector3 footIKUpVector = rigRoot.forward + rigRoot.up; // lanzamientos
					ApplyInverseKinematics(
						leftAnkle,
						leftKnee,
						leftFoot,
						localTarget,
						footIKUpVector, 
						IKWeight);
				}
				
				if(targettingLimb == IKLimb.RIGHTHAND) {
					
					Vector3 handIKUpVector = -rigRoot.forward - rigRoot.up + rigRoot.right; // lanzamientos
					ApplyInverseKinematics(
						rightShoulder,
						rightElbow,
						rightHand,
						localTarget,
						handIKUpVector,
						IKWeight);
				}
				
				if(targettingLimb == IKLimb.LEFTHAND) {
					
					Vector3 handIKUpVector = -rigRoot.forward - rigRoot.up - rigRoot.right; // lanzamientos
					ApplyInverseKinematics(
						leftShoulder,
						leftElbow,
						leftHand,
						localTarget,
						handIKUpVector,
						IKWeight);
				}
				
				if(targettingLimb == IKLimb.BOTHHANDS) {
					
					Vector3 handIKUpVector = -rigRoot.forward - rigRoot.up * 2.5f + rigRoot.right * 1.5f; // lanzamientos
					
					ApplyInverseKinematics(rightShoulder, rightElbow, rightHand, localTarget + rigRoot.right * 0.13f + rigRoot.up * -0.1f +  rigRoot.forward * -0.1f, handIKUpVector, IKWeight);
					
					handIKUpVector = -rigRoot.forward - rigRoot.up * 2.5f - rigRoot.right * 1.5f; // lanzamientos
					
					ApplyInverseKinematics(leftShoulder, leftElbow, leftHand, localTarget + rigRoot.right * -0.13f + rigRoot.up * -0.1f +  rigRoot.forward * -0.1f, handIKUpVector, IKWeight);
					
					// Look hands at oposite hand directions for dribbling bias
					Quaternion startOriginal = rightHand.rotation;
					Vector3 newForward = (rightHand.position - leftHand.position).normalized;
					
					rightHand.LookAt(rightHand.position + rigRoot.up - rigRoot.forward, newForward);
					
					// Leave some degrees of freedom before full rotation in weight function
					rightHand.rotation = Quaternion.Slerp(startOriginal, rightHand.rotation, IKWeight);
					
					Quaternion leftOriginal = leftHand.rotation;
					newForward = (leftHand.position - rightHand.position).normalized;
					leftHand.LookAt(rightHand.position + rigRoot.up - rigRoot.forward, newForward);
					
					// Leave some degrees of freedom before full rotation in weight function
					leftHand.rotation = Quaternion.Slerp(leftOriginal, leftHand.rotation, IKWeight);
				}
			}
		}
	}

	/// <summary>
	/// Two-bone solver. A is the shoulder, hip or ankle, B is the middle joint and C is the end. It
	/// iterates joint positions and then rotates A and B by the change in bone direction, mixed by
	/// the given weight. C's own rotation is never set.
	/// </summary>
	public void ApplyInverseKinematics(Transform jointA, Transform jointB, Transform jointC, Vector3 toPoint, Vector3 upvector, float weigth) {

		Vector3 targetPoint = toPoint;

		Vector3 _aInitial = jointA.position;
		Vector3 _bInitial = jointB.position;
		Vector3 _cInitial = jointC.position;
		
		Vector3 _a = jointA.position;
		Vector3 _b = jointB.position;
		Vector3 _c = jointC.position;
		
		//Vertices Y
		Vector3 AB = _b - _a;
		Vector3 BC = _c - _b;
		
		// Limb size & percentage in order to have it streched at maximum
		float size_AB = Vector3.Magnitude (AB);
		float size_BC = Vector3.Magnitude (BC);
		// Limits the reach to 98% of the full limb length, so the chain never locks straight,
		// where the bend direction would be undefined.
		float maxRetract = (size_AB + size_BC) * 0.98f;
		
		// Retract limb in order to have proportion target adjusted to joint C from A
		
		Vector3 AT = targetPoint - _a;
		float size_AT = Vector3.Magnitude (AT);
		
		// Check if target exceeds maximum length
		if(size_AT > maxRetract) {
			
			// Find the magnitude over the length
			targetPoint -= AT.normalized * (size_AT - maxRetract);
			// Move elbow
			_b -= AT.normalized * (size_AT - maxRetract);
		}
		
		// Set first guess for pole point
		_b += upvector;

		// Iterate to find approximation
		for(int iteration = 0; iteration < IKIterations; iteration++) {
			
			// Force joint A & C to remain in target point
			_c = targetPoint;

			// Reconstruct chain moving C closer to elbow
			float elbowCCurrentDistance = Vector3.Magnitude(_b - _c);
			// Each pass restores B–C to its rest length and then A–B. Six passes settle close to
			// both lengths. The distance to A is measured once and used to shift both B and C.
			_b += (_c - _b).normalized * (elbowCCurrentDistance - size_BC);
			
			// Calculate the elbow & arm fixed distance restriction to all relevant points
			float elbowACurrentDistance = Vector3.Magnitude(_a - _b);
			_b += (_a - _b).normalized * (elbowACurrentDistance - size_AB);
			_c += (_a - _b).normalized * (elbowACurrentDistance - size_AB);
		}

		// Calculate required rotation parameters to match offset from rig to desired animation			
		Quaternion rot0 = Quaternion.FromToRotation ((_aInitial - _bInitial).normalized, (_a - _b).normalized);
		Quaternion rot1 = Quaternion.FromToRotation ((_bInitial - _cInitial).normalized, (_b - _c).normalized);
		
		// clockwise wrist rotation
		Quaternion comp = rot0 * jointA.rotation;
		jointA.rotation = Quaternion.Slerp (jointA.rotation, comp, weigth);
		
		// clockhand hand rotation joint is relative to armature, self as reference
		Quaternion precomp = Quaternion.Inverse(rot0) * jointB.rotation;
		Quaternion comp1 = rot1 * precomp;
		jointB.rotation = Quaternion.Slerp (jointB.rotation, comp1, weigth);
	}
	
	/// <summary>
	/// Sets up the shared clip data for this library ID on first use, then builds this instance's
	/// flat bone list and pose buffers. It must run before UpdateRig, Generate or any getter.
	/// </summary>
	public void StartRig() {

		// Check for initializing player animation library references
		if(firstRigSetup) {
			// The library array is static and filled once for all instances. Each library ID is
			// built from the first instance that uses it.
			animationLibraries = new AnimationDataLibrary[MAX_ANIMATION_LIBRARIES];
			for(int i = 0; i < MAX_ANIMATION_LIBRARIES; i++) {
				animationLibraries[i] = ScriptableObject.CreateInstance<AnimationDataLibrary>();
				animationDataNeeded[i] = true;
			}
			firstRigSetup = false;
		}

		// Setup rig for update animation when needed
		if(animationDataNeeded[animationLibraryID]) {
			
			animationLibraries[animationLibraryID].animationData = new AnimationData[animation.GetClipCount()];
			
			// Clear and setup the static dictionary
			animationChangeFoot.Clear();

			// Store animations operations
			int animationsCount = 0;
			foreach(AnimationState animationReference in animation) {
				
				// Basic properties
				animationLibraries[animationLibraryID].animationData[animationsCount] = new AnimationData();
				
				// Obtain target and translation
				target.localScale = Vector3.zero;
				// Sampled just before the end, so mover shows the clip's total root movement and
				// rotation, and target shows the contact point relative to the mover.
				gameObject.SampleAnimation(animationReference.clip, animationReference.clip.length - 0.001f);
				animationLibraries[animationLibraryID].animationData[animationsCount].length = animationReference.clip.length;
				animationLibraries[animationLibraryID].animationData[animationsCount].name = animationReference.name;
				// Clip names are expected to end in a 3-character foot suffix such as "_RL". The
				// identifier is the name without it, and names shorter than 3 characters throw.
				animationLibraries[animationLibraryID].animationData[animationsCount].identifier = animationReference.name.Substring(0, animationReference.name.Length - 3);
				animationLibraries[animationLibraryID].animationData[animationsCount].translation = mover.localPosition;
				animationLibraries[animationLibraryID].animationData[animationsCount].translation.y = 0f;

				animationLibraries[animationLibraryID].animationData[animationsCount].rotation = mover.localRotation;
				animationLibraries[animationLibraryID].animationData[animationsCount].target = target.localPosition;
				animationLibraries[animationLibraryID].animationData[animationsCount].targetRotation = target.localRotation;

				// Extract time, type and post action from target local scale
				animationLibraries[animationLibraryID].animationData[animationsCount].targetTime = target.localScale.x / animationMayaFramerate;
				animationLibraries[animationLibraryID].animationData[animationsCount].targetType = (int)target.localScale.y;
				animationLibraries[animationLibraryID].animationData[animationsCount].targetPostAction = (int)target.localScale.z;
				
				animationLibraries[animationLibraryID].animationData[animationsCount].clip = animationReference.clip;

				// Hardcode some specific animations
				if(animationReference.name == "LodA_SavesT2C05_RL" || animationReference.name == "LodA_SavesT2C05_LR") {
					animationLibraries[animationLibraryID].animationData[animationsCount].targetType = (int)SoccerPlayerAnimation.TargetActionType.CATCH;
					animationLibraries[animationLibraryID].animationData[animationsCount].targetPostAction = 3;
				}
				if(animationReference.name == "LodA_SideMovement_RL" || animationReference.name == "LodA_SideMovement_LR") {
					Vector3 zeroPos = animationLibraries[animationLibraryID].animationData[animationsCount].translation;
					zeroPos.z = 0;
					animationLibraries[animationLibraryID].animationData[animationsCount].translation = zeroPos;
				}
				if(animationLibraries[animationLibraryID].animationData[animationsCount].identifier == "LodA_CelebrationT1C01" ||
				   animationLibraries[animationLibraryID].animationData[animationsCount].identifier == "LodA_CelebrationT1C02" ||
				   animationLibraries[animationLibraryID].animationData[animationsCount].identifier == "LodA_CelebrationT1C03") {
					animationLibraries[animationLibraryID].animationData[animationsCount].targetType = (int)SoccerPlayerAnimation.TargetActionType.CELEBRATE;
				}
				if(animationLibraries[animationLibraryID].animationData[animationsCount].identifier == "LodA_DamnMiscellaneousT1C02" ||
				   animationLibraries[animationLibraryID].animationData[animationsCount].identifier == "LodA_DamnMiscellaneousT1C06" ||
				   animationLibraries[animationLibraryID].animationData[animationsCount].identifier == "LodA_DamnMiscellaneousT1C09") {
					animationLibraries[animationLibraryID].animationData[animationsCount].targetType = (int)SoccerPlayerAnimation.TargetActionType.DAMN;
				}

				// Explicitly mute y axis translation
				animationLibraries[animationLibraryID].animationData[animationsCount].translation.y = 0f;
				
				// Check last letter of animation name - Indicates either the Left, or Right foot are first to touch floor
				string animationName = animationReference.clip.name;
				animationName = animationName.Substring(0, animationName.Length - 3);
				if(!animationChangeFoot.ContainsKey(animationName)) {
					animationChangeFoot.Add(animationName, animationReference.clip.name.Contains("_RL") || animationReference.clip.name.Contains("_LR"));
				}
				
				// Get the last three letters of the name
				string det = animationReference.clip.name.Substring(animationReference.clip.name.Length - 3, 3);

				// Get the transition of the last two letters
				string first = det.Substring(1, 1);
				
				if(first == "R") {
					animationLibraries[animationLibraryID].animationData[animationsCount].firstStep = 0;
				} else {
					animationLibraries[animationLibraryID].animationData[animationsCount].firstStep = 1;
				}
				
				string last = det.Substring(2, 1);
				if(last == "R") {
					animationLibraries[animationLibraryID].animationData[animationsCount].lastStep = 0;
				} else {
					animationLibraries[animationLibraryID].animationData[animationsCount].lastStep = 1;
				}
				
				// Setup the IK limb
				animationLibraries[animationLibraryID].animationData[animationsCount].targetLimb = 
					IKLimb.NONE;
				
				// Check if target animation has no realiability by setting a custom event data (only if differs from the main clip where is to be attached
				if(animationLibraries[animationLibraryID].animationData[animationsCount].targetTime > 0.01f) {
				
					// Set data to clip event
					AnimationEvent clipEvent = new AnimationEvent();
					clipEvent.functionName = "AnimationQueueEvent";
					clipEvent.stringParameter = animationLibraries[animationLibraryID].animationData[animationsCount].name + ";" + animationLibraries[animationLibraryID].animationData[animationsCount].targetTime + ";" + (int)target.localScale.y;
					clipEvent.time = animationLibraries[animationLibraryID].animationData[animationsCount].targetTime;
					
					// Store in animationData for faster retrieve
					animationLibraries[animationLibraryID].animationData[animationsCount].eventString = clipEvent.stringParameter;

					// Insert into animation data
					animationReference.clip.AddEvent(clipEvent);
						
					// Retrieve closest limb
					gameObject.SampleAnimation(animationReference.clip, animationLibraries[animationLibraryID].animationData[animationsCount].targetTime);
					float distA = Vector3.Distance(rightShoulder.position, target.position);
					float distB = Vector3.Distance(leftShoulder.position, target.position);

					float distC = Vector3.Distance(rightAnkle.position, target.position);
					float distD = Vector3.Distance(leftAnkle.position, target.position);
					
					float minDist = float.MaxValue;
					if(animationLibraries[animationLibraryID].animationData[animationsCount].targetType == (int)SoccerPlayerAnimation.TargetActionType.CATCH || animationLibraries[animationLibraryID].animationData[animationsCount].targetType == (int)SoccerPlayerAnimation.TargetActionType.REPEL) {
						if(distA < distB && distA < minDist) {
							minDist = distA;
							animationLibraries[animationLibraryID].animationData[animationsCount].targetLimb = IKLimb.RIGHTHAND;
							if(Mathf.Abs(distA - distB) < 0.25f) {
								animationLibraries[animationLibraryID].animationData[animationsCount].targetLimb = IKLimb.BOTHHANDS;
							}
						}
						if(distB < distA && distB < minDist && animationLibraries[animationLibraryID].animationData[animationsCount].targetLimb != IKLimb.BOTHHANDS) {
							minDist = distB;
							animationLibraries[animationLibraryID].animationData[animationsCount].targetLimb = IKLimb.LEFTHAND;
							if(Mathf.Abs(distA - distB) < 0.25f) {
								animationLibraries[animationLibraryID].animationData[animationsCount].targetLimb = IKLimb.BOTHHANDS;
							}
						}
					}
					if(animationLibraries[animationLibraryID].animationData[animationsCount].targetType == (int)SoccerPlayerAnimation.TargetActionType.KICK) {
						if(distC < distD && distC < minDist) {
							minDist = distB;
							animationLibraries[animationLibraryID].animationData[animationsCount].targetLimb = IKLimb.RIGHTFOOT;
						}
						if(distD < distC && distD < minDist) {
							minDist = distB;
							animationLibraries[animationLibraryID].animationData[animationsCount].targetLimb = IKLimb.LEFTFOOT;
						}
					}
				
				} else {
					animationLibraries[animationLibraryID].animationData[animationsCount].targetTime = -1f;
				}
				
				// Store animation hash code for faster searching
				animationHash.Add(animationLibraries[animationLibraryID].animationData[animationsCount].name, animationsCount);
				
				// Increase animation counter
				animationsCount ++;
			}
			
			animationDataNeeded[animationLibraryID] = false;
		}

		// Count num of rig
		rigBonesCount = 0;
		// The bone count comes first so the arrays are the right size. The second pass then fills
		// rigList in the same depth-first order.
		RigHierarchyCount(rigRoot);
		
		// Rig structure
		rigList = new Transform[rigBonesCount];
		
		// Rig position
		rigPositionBuffer = new Vector3[rigBonesCount];
		rigPositionTarget = new Vector3[rigBonesCount];
		rigRotationTarget = new Quaternion[rigBonesCount];
		rigRotationBuffer = new Quaternion[rigBonesCount];

		rigPositionDefault = new Vector3[rigBonesCount];
		rigRotationDefault = new Quaternion[rigBonesCount];

		// Store pointers to rig bones in special list
		rigBonesCount = 0;
		RigHierarchyAssign(rigRoot);

		for(int i = 0; i < rigList.Length; i++) {

			if(i == 0) {
				rigPositionBuffer[i] = rigList[i].position;
			} else {
				rigPositionBuffer[i] = rigList[i].localPosition;
			}
		}
		
		// Store renderer reference (present at first check)
		if(transform.renderer != null) {
			thisRenderer = transform.renderer;
		} else {
			thisRenderer = null;
		}

		// Stop the animations after setup
		RestoreRigClips();
	}
	
	// This function is necessary because component clone don't work for the animation.
	// We need to instantiate all animationstates.
	private void EmptyAnimationStateArray(GameObject go ) {
		if ( !go.animation ) {
			return;
		}	
		WrapMode tempMode = animation.wrapMode;
		bool tempAutoPlay = go.animation.playAutomatically;
		bool tempAnimatePhysics = go.animation.animatePhysics;
		
		// Destroy animation component as soon as possible
		DestroyImmediate(go.GetComponent(typeof(Animation)));
		
		// Create new animation readd animationstates
		Animation newAnimation = (Animation)(go.AddComponent(typeof(Animation)));
		newAnimation.wrapMode = tempMode;
		newAnimation.playAutomatically = tempAutoPlay;
		newAnimation.animatePhysics = tempAnimatePhysics;
	}

	public void RestoreRigClips() {
		
		// Disable animations just in case
		animation.Stop();
	}

	public void RemoveRigClips() {
	}
	
	/// <summary>
	/// Records one joint's pose, relative to this transform, at the end of every clip. The order
	/// follows the Animation component's enumeration.
	/// </summary>
	private JointSample[] SampleJoint(Transform jointTransform) {
		
		JointSample[] samp = new JointSample[animation.GetClipCount()];
		
		int count;
		count = 0;
		foreach(AnimationState clip in animation) {
			gameObject.SampleAnimation(clip.clip, clip.clip.length - 0.001f);		
			samp[count].animationName = clip.name;
			samp[count].position = transform.InverseTransformPoint(jointTransform.position);
			samp[count].rotation = Quaternion.Inverse(transform.rotation) * jointTransform.rotation;
			
			count++;
		}		
		
		return samp;
	}

	private void InitSamples() {
		
		// Define query joint
		samples = SampleJoint(head);
	}

	/// <summary>
	/// Fills per-segment head poses and the rotation from each clip's end head direction toward
	/// lookAt. Array index 0 stays at the default value.
	/// </summary>
	private void CalcHeadLookAtSamples() {
		
		if(lookAt == null)
			return;
		
		// Initialize memory cells
		headLookAt = new Quaternion[queuePath.Count];
		headLookAtPoint = new Vector3[queuePath.Count];
		headLookAtResult = new Quaternion[queuePath.Count];
		headDelta = new Quaternion[queuePath.Count];
		
		// Iterate samples and animation names
		for(int i = 1; i < queuePath.Count; i ++) {
			
			JointSample sample;
			sample = new JointSample();
			// When no sample matches a clip name, a zero position and a default rotation are used.
			for(int j = 0; j < samples.Length; j++) {	
				if(samples[j].animationName == queueData[i - 1].name) {
					sample = samples[j];
					break;
				}
			}

			Vector3 position = sample.position;
			position = queuePathRotation[i - 1] * position;
			position += queuePath[i - 1];
			
			Quaternion rotation = sample.rotation;
			rotation = queuePathRotation[i - 1] * rotation;

			headLookAt[i] = rotation * Quaternion.LookRotation(headForward);
			headLookAtPoint[i] = position;
			headLookAtResult[i] = Quaternion.LookRotation(lookAt.position - headLookAtPoint[i]);
			
			Vector3 a = headLookAt[i] * Vector3.forward;
			Vector3 b = headLookAtResult[i] * Vector3.forward;
			headDelta[i - 1] = Quaternion.FromToRotation(a, b);
		}
	}
	
	private void ApplyHeadPathRotation() {

		// Avoid model without look at
		if(lookAt == null)
			return;
		
		// Experimental play : Head rotation to ball when animation situates head out of view
		Quaternion headPath = Quaternion.identity;

		Vector3 headLookAtActual  = head.forward;
		Vector3 headLookAtIdeal = (lookAt.position - head.position).normalized;

		// Play a little with blending of rotations
		if(Vector3.Dot(headLookAtActual, headLookAtIdeal) < 0.3f) {
			lookAtBuffer += (headLookAtActual - lookAtBuffer) * .1f;
		} else {
			lookAtBuffer += (headLookAtIdeal - lookAtBuffer) * .1f;
		}

		lookAtBuffer = lookAtBuffer.normalized;

		// Look at
		headPath = Quaternion.FromToRotation(transform.InverseTransformDirection(headLookAtActual), transform.InverseTransformDirection(lookAtBuffer));
		
		// Apply rotation
		head.rotation *= headPath;
	}

	public void LockPath(int index) {
		pathLock = index;
	}

	// For locking queue to avoid recalculation on sequential additions
	public void GenerateQueuePathLocked() {

		// Pathlock can never have more entries than "Paths generated"
		if(pathLock > (queuePath.Count - 1)) {
			// pathLock is an index into queueData, so it must name an existing path point.
			pathLock = queuePath.Count - 1;
		}

		// Backup two paths previous to lock index
		int lockIndex = pathLock - 1;

		// Save & remove last entries until reached the desired point in the path queue
		while(queuePath.Count > (lockIndex + 2)) {

			// Remove all from locked point on, keeping 2 elements
			queuePath.RemoveAt(queuePath.Count - 1);
			queuePathRotation.RemoveAt(queuePathRotation.Count - 1);
			queuePathTime.RemoveAt(queuePathTime.Count - 1);
			queuePathTag.RemoveAt(queuePathTag.Count - 1);
		}
		
		// Queue have been recorrected until locked point
		Vector3 queuePosition = queuePath[pathLock];
		Quaternion queueRotation = queuePathRotation[pathLock];
		float queueTime = queuePathTime[pathLock];
		
		for(int i = pathLock; i < queueData.Count; i++) {
			
			// Get animation index
			int animationIndex = animationHash[queueData[i].name];

			// Fix 'clipped' animations, accept floats between 0 & 1
			float clipPercent = queueData[i].cut;
			
			// Translation
			Vector3 translation = animationLibraries[animationLibraryID].animationData[animationIndex].translation * clipPercent;
			
			// Rotation
			Quaternion rotation = animationLibraries[animationLibraryID].animationData[animationIndex].rotation;
			rotation = Quaternion.Slerp(Quaternion.identity, rotation, clipPercent);
			
			// Hold last point if cutted animation queue
			if(i > 0 && queueData[i - 1].cut < 1f) {

				queuePosition = queueData[i - 1].cutGlobalPosition;
				queueRotation = queueData[i - 1].cutGlobalRotation;
			} else {
				
				// Local transformations queued
				queuePosition += (queueRotation * translation) + queueData[i].offset;
				// Order matters. The clip's root rotation is applied in the frame already built
				// up, and the per-clip extra rotation sits between them.
				queueRotation = rotation * queueData[i].rotation * queueRotation;

			}

			// Move time
			queueTime += animationLibraries[animationLibraryID].animationData[animationHash[queueData[i].name]].length / queueData[i].speed * queueData[i].cut;
			
			// Ensure y = 0
			queuePosition.y = 0f;
			
			// Store positions & rotations & time
			queuePath.Add(queuePosition);
			queuePathRotation.Add(queueRotation);
			queuePathTime.Add(queueTime);
			queuePathTag.Add(0);
		}

		// Set default parameters based on path and queueData list
		GenerateBlendingValues();
		
		SetTagsWithFootSuffix();

		// Adjust lock when new element added
		LockPath(queueData.Count - 1);
	}

	// For locking a queue and disallowing recalculation on the next startup (immediate actions)

	public void LockUntilEnd() {
		pathLock = queueData.Count - 1;
	}
	
	/// <summary>
	/// Rebuilds only the end times from clip data. Positions are left as they are, and
	/// queuePathTime must already have Count + 1 entries.
	/// </summary>
	public void RecalcPathTimes() {
		
		float accuTime = 0;
		queuePathTime[0] = 0;
		for(int i = 0; i < queueData.Count; i++) {

			int animationIndex = animationHash[queueData[i].name];
			accuTime += animationLibraries[animationLibraryID].animationData[animationIndex].length / queueData[i].speed * queueData[i].cut;
			queuePathTime[i + 1] = accuTime;
		}
	}
	
	/// <summary>
	/// A full rebuild from startPosition. With more than one clip and a nonzero lock it hands off
	/// to the locked rebuild. pathGenerated is set to 1 here only, so SetTimeline keeps time at 0
	/// until the first full build.
	/// </summary>
	public void GenerateQueuePath() {
		
		if(queueData.Count <= 0)
			return;
		
		// Check pathlock
		if(pathLock != 0 && queueData.Count > 1) {
			GenerateQueuePathLocked();
			return;
		}

		pathGenerated = 1;

		queuePath.Clear();
		queuePathRotation.Clear();
		queuePathTime.Clear();
		queuePathTag.Clear();
		
		// Setup start point
		startPosition.y = 0f;
		Vector3 point = startPosition;
		Quaternion localRotation = startRotation;
		
		float timeToAdd = 0;
		
		queuePath.Add(point);
		queuePathRotation.Add(localRotation);
		queuePathTime.Add(timeToAdd);
		queuePathTag.Add(0);
		
		for(int i = 0; i < queueData.Count; i++) {
			
			// Get animation index
			int animationIndex = animationHash[queueData[i].name];
			
			// Fix 'clipped' animations
			float clipPercent = queueData[i].cut;

			// Translation
			Vector3 translation = animationLibraries[animationLibraryID].animationData[animationIndex].translation * clipPercent;
			
			// Rotation
			Quaternion rotation = animationLibraries[animationLibraryID].animationData[animationIndex].rotation;
			rotation = Quaternion.Slerp(Quaternion.identity, rotation, clipPercent);

			// Hold last point if cutted animation queue
			if(i > 0 && queueData[i - 1].cut < 1f) {
				
				point = queueData[i - 1].cutGlobalPosition;
				localRotation = queueData[i - 1].cutGlobalRotation;
			} else {
				
				// Local transformations queued
				point += (localRotation * translation) + queueData[i].offset;
				localRotation = rotation * queueData[i].rotation * localRotation;
			}

			// Move time
			timeToAdd += animationLibraries[animationLibraryID].animationData[animationHash[queueData[i].name]].length / queueData[i].speed * queueData[i].cut;
			
			// Ensure y = 0
			point.y = 0f;

			// Store positions & rotations & time
			queuePath.Add(point);
			queuePathRotation.Add(localRotation);
			queuePathTime.Add(timeToAdd);
			queuePathTag.Add(0);
		}
		
		// Set default parameters based on path and queueData list
		GenerateBlendingValues();
		
		SetTagsWithFootSuffix();

		LockPath(queueData.Count - 1);
	}
	
	/// <summary>
	/// Default blends are 0.2 s, limited to half of each neighbouring segment. Example: a 0.3 s
	/// segment caps both at 0.15. Between different clips that share an identifier (different foot
	/// suffixes) the blend is zeroed, unless an offset is involved. The blend after a cut clip is
	/// also zeroed.
	/// </summary>
	public void GenerateBlendingValues() {
		
		// Generate default interpolations and times
		// Generate interpolations
		
		int wCurrentPath = pathLock - 1;
		if(wCurrentPath < 0)
			wCurrentPath = 0;
		
		for(int i = wCurrentPath; i < queueData.Count; i++) {
			QueueData q = queueData[i];
			q.postInterpolation = 0.2f;
			q.preInterpolation = 0.2f;
			
			if(i > 0) {
				if(((queuePathTime[i] - queuePathTime[i - 1]) * 0.5f) < q.preInterpolation)
					q.preInterpolation = ((queuePathTime[i] - queuePathTime[i - 1]) * 0.5f);
			}
			if(q.postInterpolation > ((queuePathTime[i + 1] - queuePathTime[i]) * 0.5f))
				q.postInterpolation = ((queuePathTime[i + 1] - queuePathTime[i]) * 0.5f);
			
			if(queueData.Count > 1) {
				
				// Check if clip has been translated by hand
				bool hasBeenTranslated = false;
				if(queueData[i].offset.x != 0f || queueData[i].offset.y != 0f || queueData[i].offset.z != 0f)
					hasBeenTranslated = true;
				

				bool backxHasBeenTranslated = false;
				bool nextHasBeenTranslated = false;
				bool prevPrevHasBeenCutted = false;
				
				if(i > 1) {
					// Check if previous clip has been transladed for interpolation nulling
					if(queueData[i - 1].offset.x != 0f || queueData[i - 1].offset.y != 0f || queueData[i - 1].offset.z != 0f)
						backxHasBeenTranslated = true;
					
					// This only looks at i - 1, and only when i > 1, so a cut in the first clip
					// does not zero the second clip's pre-blend.
					if(queueData[i - 1].cut != 1f)
						prevPrevHasBeenCutted = true;
				}
				
				if(i < queueData.Count - 1) {
					// Check if next clip has been transladed for interpolation nulling
					if(queueData[i + 1].offset.x != 0f || queueData[i + 1].offset.y != 0f || queueData[i + 1].offset.z != 0f)
						nextHasBeenTranslated = true;
				}
				
				if(!hasBeenTranslated && !backxHasBeenTranslated && !nextHasBeenTranslated) {
					
					if(i < queueData.Count - 1) {
						if(getAnimationIdentifier(q.name) == getAnimationIdentifier(queueData[i + 1].name)) {
							
							if(q.name != queueData[i + 1].name)
								q.postInterpolation = 0.0f;
						}
					}
					
					if(i > 0) {
						if(getAnimationIdentifier(q.name) == getAnimationIdentifier(queueData[i - 1].name)) {
							
							if(q.name != queueData[i - 1].name)
								q.preInterpolation = 0.0f;
						}
					}
					
				}
				
				// Force null interpotation after cut animations
				if(prevPrevHasBeenCutted) {
					q.preInterpolation = 0f;
				} 
				
			}
			queueData[i] = q;
		}
	}
	
	/// <summary>
	/// Drops every clip after the first segment that starts later than the given time, keeping that
	/// segment and the one after it. The path is then rebuilt and locked. When nothing is found the
	/// lock becomes 0, which leads to a full rebuild next time.
	/// </summary>
	public void DestroyPathAfterTime(float destructionTime) {
		
		int gatetime = -1;
		for(int i = 0; i < queuePathTime.Count - 1; i++) {
			
			if(queuePathTime[i] > destructionTime) {
				gatetime = i;
				break;
			}
		}

		if(gatetime != -1) {
			
			for(int i = queueData.Count - 1; i > gatetime + 1; i--) {
			
				queueData.RemoveAt(i);
				queuePath.RemoveAt(i + 1);
				queuePathRotation.RemoveAt(i + 1);
				queuePathTime.RemoveAt(i + 1);
				queuePathTag.RemoveAt(i + 1);
			}

			GenerateQueuePath();
			RecalcPathTimes();
		}
		
		// Adjust path to be locked for immediate animations action
		LockPath(gatetime + 1);
	}

	private void AddImmediate(string immediateAnimation, float atTime) {

		// Path lists are indexed by point and queueData by clip, and there is always one more
		// point than clips.
		Vector3 point = queuePath[queuePathRotation.Count - 1];
		Quaternion localRotation = queuePathRotation[queuePathRotation.Count - 1];
		float timeToAdd = queuePathTime[queuePathTime.Count - 1];
		int animationIndex = animationHash[queueData[queueData.Count - 1].name];
		
		// Local transformations queued
		point += localRotation * (animationLibraries[animationLibraryID].animationData[animationIndex].translation * queueData[queueData.Count - 1].cut);
		localRotation = animationLibraries[animationLibraryID].animationData[animationIndex].rotation * queueData[queueData.Count - 1].rotation * localRotation;
		
		// Move time
		timeToAdd += animationLibraries[animationLibraryID].animationData[animationHash[immediateAnimation]].length / queueData[queuePath.Count - 2].speed * queueData[queuePath.Count - 2].cut;
		
		// Ensure y = 0
		point = rigRoot.position;
		point.y = 0;
		
		// Store positions & rotations & time
		queuePath.Add(point);
		queuePathRotation.Add(localRotation);
		queuePathTime.Add(atTime);
		queuePathTag.Add(0);
		
		// Insert immediate action
		Add(immediateAnimation);
		GenerateQueuePath();
		GenerateBlendingValues();
	}

	/// <summary>
	/// Spreads the gap between the path start and the actual position over the first one or two
	/// clips as offsets, so the character eases back onto the path. Four points or fewer use
	/// one clip, which needs at least one queued clip.
	/// </summary>
	public void CorrectPathStartPointError(Vector3 point) {
		
		if(queuePath.Count <= 0)
			return;

		// Calculate amount of animations which compose interpolation with start only
		int availableCorrectionAnimations = queuePath.Count - 3;
		if(availableCorrectionAnimations < 1) {
			availableCorrectionAnimations = 1;
		}
		if(availableCorrectionAnimations > 2) {
			availableCorrectionAnimations = 2;
		}


		Vector3 distToStart = queuePath[0] - point;
		distToStart /= availableCorrectionAnimations;

		for(int i = 0; i < availableCorrectionAnimations; i++) {

			QueueData q = queueData[i];
			q.offset = distToStart;
			queueData[i] = q;
			// Earlier points are moved further. Example: with two clips the start point moves by
			// the full gap and the next point by half of it.
			queuePath[i] -= (distToStart * (availableCorrectionAnimations - i));
		}
	}
	
	public void setCurrentTransformPathStart(Vector3 pos, Quaternion rot) {
		
		startPosition = pos;
		startRotation = rot;
		startPosition.y = 0f;
	}
	
	// Interrumption
	public void CutNow(bool forceTransform = false, Transform t = null) {
		
		if(queueData.Count <= 0)
			return;
			
		int posPath = -1;
		for(int i = 0; i < queueData.Count; i++) {
			
			if(timelineInternal > queuePathTime[i] && timelineInternal <= queuePathTime[i + 1]) {
				posPath = i;
			}
		}
		
		if(posPath != -1) {
			
			if(posPath != queueData.Count - 1) {
				for(int i = queueData.Count - 1; i > posPath; i--) {
					
					queueData.RemoveAt(i);
					queuePath.RemoveAt(i + 1);
					queuePathRotation.RemoveAt(i + 1);
					queuePathTime.RemoveAt(i + 1);
					queuePathTag.RemoveAt(i + 1);	
				}
			}

			// Animation interrupting length and take in account reverse animations to cut
			
			// If speed of animation is not 1
			float realAnimationLength = animationLibraries[animationLibraryID].animationData[animationHash[queueData[posPath].name]].length;
			realAnimationLength /= queueData[posPath].speed;
			
			// Current progress of the animation
			float realCutTime = timelineInternal - queuePathTime[posPath];
			
			QueueData q = queueData[posPath];
			// Example: 0.6 s into a 2 s clip at speed 1 gives cut 0.3, so the segment now ends 0.6
			// s after it started.
			q.cut = realCutTime / realAnimationLength;
			
			if(forceTransform) {
				q.cutGlobalPosition = t.position;
				q.cutGlobalRotation = t.rotation;
			} else {
				q.cutGlobalPosition = rigRoot.position;
				q.cutGlobalPosition.y = 0;
				// Only yaw is kept, so the next path segment starts level.
				q.cutGlobalRotation = Quaternion.Euler(0, rigRoot.rotation.eulerAngles.y, 0);
			}
			queueData[posPath] = q;
			RecalcPathTimes();
		}
	}

	private void QueuePathDrawing() {

		Vector3[] arrowPoint = new Vector3[2];
		arrowPoint[0] = target.position;
		arrowPoint[1] = target.position + target.forward;
		if(queuePath != null) {
		}
	}
	
	static int selectedQueue = -1;
	public void SetToSelectedQueue() {
	
		selectedQueue = GetInstanceID();
	}

	// For when animations are in a middle of another queue - A queue were another queue must fit in between
	public void SetTimeline(float time) {
		
		// Avoid time inconsistency - For libraries of this class which share queue time in middle of other paths
		timelineInternal = time * pathGenerated;
	}

	public float GetTimeline() {
		return timelineInternal;
	}

	public int getAnimationDataIndex(string anim) {
		return animationHash[anim];
	}

	// Mainly to adjust world positions when non concordant between spawn path and shoot path
	public void ResetOffset() {
		globalOffset = Vector3.zero;
	}

	public void AddOffset(Vector3 offset) {
		globalOffset += offset;
	}

	/* ANIMATION LIBRARY OPERATORS */
	public Vector3 getAnimationTarget(string anim) {
		return animationLibraries[animationLibraryID].animationData[animationHash[anim]].target;
	}

	public Quaternion getAnimationTargetRotation(int index) {
		return animationLibraries[animationLibraryID].animationData[index].targetRotation;
	}
	
	/// <summary>
	/// Only the height is scaled by this object's y scale, for characters with different heights.
	/// </summary>
	public Vector3 getAnimationTarget(int index) {
		Vector3 result = animationLibraries[animationLibraryID].animationData[index].target;
		result.y *= transform.localScale.y;
		return result;
	}
	
	public string getAnimationName(int index) {
		return animationLibraries[animationLibraryID].animationData[index].name;
	}

	public AnimationData getAnimationData(int index) {
		return animationLibraries[animationLibraryID].animationData[index];
	}

	public int getAnimationDataCount() {
		return animationLibraries[animationLibraryID].animationData.Length;
	}
	
	public int getAnimationTargetsCount() {
		return animationLibraries[animationLibraryID].animationData.Length;
	}

	public string getAnimationIdentifier(int index) {
		return animationLibraries[animationLibraryID].animationData[index].identifier;
		
	}
	
	public string getAnimationIdentifier(string anim) {
		return animationLibraries[animationLibraryID].animationData[animationHash[anim]].identifier;
	}

	public int getAnimationFirstStep(int index) {
		return animationLibraries[animationLibraryID].animationData[index].firstStep;
	}
	
	public int getAnimationFirstStep(string anim) {
		return animationLibraries[animationLibraryID].animationData[animationHash[anim]].firstStep;
	}

	public int getAnimationLastStep(int index) {
		return animationLibraries[animationLibraryID].animationData[index].lastStep;
	}
	
	public int getAnimationLastStep(string anim) {
		return animationLibraries[animationLibraryID].animationData[animationHash[anim]].lastStep;
	}

	public Quaternion getAnimationTargetRotation(string anim) {
		return animationLibraries[animationLibraryID].animationData[animationHash[anim]].targetRotation;
	}
	
	public float getAnimationTargetTime(string anim) {
		return animationLibraries[animationLibraryID].animationData[animationHash[anim]].targetTime;
	}
	
	public float getAnimationLength(string anim) {
		return animationLibraries[animationLibraryID].animationData[animationHash[anim]].length;
	}

	public int getAnimationTargetType(string anim) {
		return animationLibraries[animationLibraryID].animationData[animationHash[anim]].targetType;
	}
	
	public int getAnimationTargetType(int index) {
		return animationLibraries[animationLibraryID].animationData[index].targetType;
	}

	public int getAnimationTargetPostAction(string anim) {
		return animationLibraries[animationLibraryID].animationData[animationHash[anim]].targetPostAction;
	}

	public Vector3 getAnimationMoverPosition(string anim) {
		
		// A missing name is logged and falls back to the first clip's translation instead of
		// throwing.
		if(!animationHash.ContainsKey(anim)) {
			Debug.Log("MISSING -> " + anim);
			return animationLibraries[animationLibraryID].animationData[0].translation;
		}
		
		return animationLibraries[animationLibraryID].animationData[animationHash[anim]].translation;
	}

	public int getCurrentPathIndex() {
		return currentPathIndex;
	}
	
	public string getCurrentAnimation() {
		return queueData[currentPathIndex].name;
	}

	public IKLimb getCurrentAnimationIKLimb() {
		return getAnimationIKLimb(queueData[currentPathIndex].name);
	}

	public IKLimb getAnimationIKLimb(string anim) {
		return animationLibraries[animationLibraryID].animationData[animationHash[anim]].targetLimb;
	}

	public Quaternion getAnimationMoverRotation(string anim) {
		return animationLibraries[animationLibraryID].animationData[animationHash[anim]].rotation;
	}

	// Get the current path animation change (foot)
	public bool getAnimationChangeFoot(string animNoSuffix) {
		return animationChangeFoot[animNoSuffix];
	}

	private Vector3 QueuePathPoint(int queuePathPointIndex) {
		return queuePath[queuePathPointIndex];
	}

	private Quaternion QueuePathQuaternion(int queuePathQuaternionIndex) {
		return queuePathRotation[queuePathQuaternionIndex];
	}

	public void Insert(int atIndex, string animName, float interpolation, float speed) {
		Insert(atIndex, animName, interpolation, speed, 0.15f);
	}
	
	public void Insert(int atIndex, string animName, float interpolation) {
		Insert(atIndex, animName, interpolation, 1f);
	}
	
	public void Insert(int atIndex, string animName) {
		Insert(atIndex, animName, 0.2f, 1f);
	}

	// Get path index at time
	public int GetPathQueueAtTime(float time) {

		// A time before the first point, or at or past the last point, returns the index of the
		// last point, which can be one past the last clip.
		for(int i = 0; i < queuePathTime.Count - 1; i++) {

			if(queuePathTime[i] <= time && queuePathTime[i + 1] > time) {
				return i;
			}
		}
		
		// Return last queue
		return queuePathTime.Count - 1;
	}

	public float GetPathTime() {
		if(queuePathTime == null || queuePathTime.Count == 0) {
			return 0;
		}
		return queuePathTime[queuePathTime.Count - 1];
	}

	public float GetPathTimeMinusLastHalf() {
		if(queuePathTime == null || queuePathTime.Count < 2) {
			return 0;
		}
		return ((queuePathTime[queuePathTime.Count - 1] + queuePathTime[queuePathTime.Count - 2]) * .5f);
	}

	public float GetCurrentHalfPathTime() {
		if(queuePathTime == null || queuePathTime.Count < 2) {
			return 0;
		}
		return ((queuePathTime[getCurrentPathIndex() + 1] + queuePathTime[getCurrentPathIndex() + 0]) * .5f);
	}

	public void SetPathTagAtIndex(int tag, int index) {
		queuePathTag[index] = tag;
	}
	
	public int GetPathTagAtIndex(int index) {
		return queuePathTag[index];
	}

	// Reset all the path, so far
	public void ResetPath() {
		lastPathIndex = -1;
		LockPath(0);
		queueData.Clear();
		queuePath.Clear();
		queuePathRotation.Clear();
		queuePathTime.Clear();
		queuePathTag.Clear();
	}

	public void Add(string animName, float interpolation, float speed) {
		Add(animName, interpolation, speed, 0.15f);
	}

	public void Add(string animName, float interpolation) {
		Add(animName, interpolation, 1f);
	}
	
	public void Add(string animName) {
		Add(animName, 0.2f, 1f);
	}
	
	// With pre-post-interpolation parameters
	public void Add(string animName, float interpolation, float speed, float preInterpolation) {
		
		QueueData q;
		q.name = animName;
		q.postInterpolation = interpolation;
		q.preInterpolation = preInterpolation;
		q.speed = speed;
		q.rotation = Quaternion.identity;
		q.offset = Vector3.zero;
		q.cut = 1f;
		q.cutGlobalPosition = Vector3.zero;
		q.cutGlobalRotation = Quaternion.identity;
		
		queueData.Add(q);
	}

	public void Insert(int atIndex, string animName, float interpolation, float speed, float preInterpolation) {
		
		QueueData q;
		q.name = animName;
		q.postInterpolation = interpolation;
		q.preInterpolation = preInterpolation;
		q.speed = speed;
		q.rotation = Quaternion.identity;
		q.offset = Vector3.zero;
		q.cut = 1f;
		q.cutGlobalPosition = Vector3.zero;
		q.cutGlobalRotation = Quaternion.identity;
		
		queueData.Insert(atIndex, q);
	}

	/// <summary>
	/// Tags each path point with the foot that ends the segment before it. Point 0 gets the first
	/// clip's starting foot.
	/// </summary>
	private void SetTagsWithFootSuffix() {
		
		// Set default parameters based on path and queueData list
		for(int i = pathLock; i < queueData.Count; i++) {
			
			// For beginning
			if(i == 0) {
				int firstStep = animationLibraries[animationLibraryID].animationData[animationHash[queueData[i].name]].firstStep;
				SetPathTagAtIndex(firstStep, 0);
		    }
			// Always
			int lastStep = animationLibraries[animationLibraryID].animationData[animationHash[queueData[i].name]].lastStep;
			SetPathTagAtIndex(lastStep, i + 1);
		}
	}

	public Vector3 GetLastPathPosition() {
		if(queuePath.Count <= 0) {
			return transform.position;
		}
		return queuePath[queuePath.Count - 1];
	}

	public Quaternion GetLastPathRotation() {
		if(queuePathRotation.Count <= 0) {
			return transform.rotation;
		}
		return queuePathRotation[queuePathRotation.Count - 1];
	}
	
	public int GetPathLastFoot() {
		if(queuePathTag.Count <= 1) {
			return 0;
		}
		return queuePathTag[queuePathTag.Count - 1];
	}
}
