/*
 * Defines camera behaviours that place and aim a Unity camera, plus parameter bags passed to their
 * SetTargets. CameraBehindTarget turns the ground-plane bounds of the targets given to SetTargets
 * into an end pose behind the ball, then on activation snaps there or lerps in
 * UpdateImplementation, so SetTargets must run first. CameraBehindTargetDynamic reuses that end
 * pose and raises the camera over time. CameraDribblingQTE is a phase machine: the
 * DribblingDirector calls ChangePhase, which runs a Setup method to capture a start pose and
 * stores the per-frame step in execute, run from LateUpdateImplementation. Parameters round-trip
 * through ObjectForSave and DataFromLoad.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace CameraBehavior
{
	public class BaseCameraBehaviorParam
	{
		public BaseCameraBehaviorParam(){}
	}
	
	[System.Serializable]
	public class CameraBehindTarget : FreeCameraBehavior
	{

		/// <summary>
		/// Set by SetTargets to the param's ball; OnActivatedImpl reads its local position and
		/// forward, so it must be set before activation.
		/// </summary>
		public Transform targetFirst;
		
		/// <summary>
		/// Copied into doLerp on activation: false snaps the camera to the end pose at once, true
		/// lets UpdateImplementation move it there.
		/// </summary>
		public bool lerp;		
		protected float startFov;
		protected bool doLerp = false;
		/// <summary>
		/// Lerp progress from 0 to just over 1, grown in UpdateImplementation and reset to 0 when
		/// the move ends.
		/// </summary>
		protected float lerpAmount = 0;
		protected Vector3 cameraStartPosition;
		protected Vector3 cameraEndPosition;
		protected Quaternion cameraStartRotation;
		protected Quaternion cameraEndRotation;
		
		/// <summary>
		/// Clamp ranges for the height and back distance that OnActivatedImpl derives from the
		/// interest area; SetParam reloads them with the same defaults.
		/// </summary>
		public float camMinHeigth = 7.0f;
		public float camMaxHeigth = 10.0f;
		public float camMinDistance = 5.0f;
		public float camMaxDistance = 8.0f;
		/// <summary>
		/// Squared and used to divide the squared interest-area diagonal before clamping; a larger
		/// value keeps the camera nearer the lower bounds.
		/// </summary>
		public float propFactLengthHigh = 4.0f;
		/// <summary>
		/// Holds degrees; SetParam loads a degree default of 60 and Quaternion.Euler reads
		/// it as degrees.
		/// </summary>
		public float rotDegAboutXAxis = Mathf.PI/6.0f*Mathf.Rad2Deg;
		/// <summary>
		/// Bounds of the targets in world x and z, with z stored in the rect's y; only
		/// ComputeRectOfInterest writes it.
		/// </summary>
		protected Rect interestAreaRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		
		/// <summary>
		/// lerpAmount grows by Time.fixedDeltaTime times this on each UpdateImplementation call; at
		/// 1 with a 0.02 fixed step the move takes about 50 calls.
		/// </summary>
		protected float lerpSpeed = 1.0f;
		
		public bool DoLerp {
			get{return doLerp;}
			set{doLerp = value;}
		}
		
		public static CameraBehindTarget Create()
		{
			return ScriptableObject.CreateInstance<CameraBehindTarget>();
		}
		
		protected override void FixedUpdateImplementation ()
		{
		
		}
		
		public override Camera cameraUsed{
			get{ return base.cameraUsed;}
			set{ base.cameraUsed = value;}
		}
		
		/// <summary>
		/// Seeds the bounds at plus and minus 1000 so any real position replaces them through Min
		/// and Max. With no targets at all the seeds stay, width and height are -2000, and both
		/// clamps in OnActivatedImpl hit their maximums.
		/// </summary>
		void ComputeRectOfInterest(List<List<Transform>> ListTargets)
		{
			interestAreaRect.xMin =  1000.0f;
			interestAreaRect.yMin =  1000.0f;
			interestAreaRect.xMax = -1000.0f;
			interestAreaRect.yMax = -1000.0f;
			
			for (int i = 0; i < ListTargets.Count; i++) {
				List<Transform> tmpListTarget = ListTargets[i];

				for (int j = 0; j < tmpListTarget.Count; j++) {
					
					interestAreaRect.xMin = Mathf.Min(interestAreaRect.xMin, tmpListTarget[j].position.x);
					interestAreaRect.yMin = Mathf.Min(interestAreaRect.yMin, tmpListTarget[j].position.z);
					interestAreaRect.xMax = Mathf.Max(interestAreaRect.xMax, tmpListTarget[j].position.x);
					interestAreaRect.yMax = Mathf.Max(interestAreaRect.yMax, tmpListTarget[j].position.z);
					
				}
			}
		}
		
		protected override void OnActivatedImpl()
		{
			cameraUsed.fieldOfView           = fieldOfView;
			cameraUsed.nearClipPlane 		 = nearClipPlane;
			cameraUsed.farClipPlane 		 = farClipPlane;
			// The start pose is captured before the temporary re-aim below, because the lerp runs
			// from it.
			cameraStartPosition = cameraUsed.transform.localPosition;
			cameraStartRotation = cameraUsed.transform.localRotation;
			startFov = cameraUsed.fieldOfView;
			
			// Squared diagonal with no square root. Example: an 8 by 6 rect gives 100; divided by
			// propFactLengthHigh squared (16) that is 6.25, clamped to 7 for height and kept at
			// 6.25 for distance within 5 to 8.
			float diag = interestAreaRect.width*interestAreaRect.width + interestAreaRect.height*interestAreaRect.height;
			cameraEndPosition = targetFirst.transform.localPosition + Mathf.Clamp(diag/(propFactLengthHigh*propFactLengthHigh), camMinHeigth, camMaxHeigth)*Vector3.up +
				                Mathf.Clamp(diag/(propFactLengthHigh*propFactLengthHigh), camMinDistance, camMaxDistance)*(-targetFirst.transform.forward);

			
			Vector3 auxrot = Vector3.right*rotDegAboutXAxis;
			
			// Faces the camera along the target's forward only so the next line can read that
			// heading as a local yaw; the start rotation is restored right after.
			this.cameraUsed.transform.forward = targetFirst.transform.forward;
			
			// End rotation: pitch rotDegAboutXAxis, the target's yaw, no roll.
			cameraEndRotation = Quaternion.Euler(auxrot.x, this.cameraUsed.transform.localRotation.eulerAngles.y, auxrot.z);
			
			cameraUsed.transform.localRotation = cameraStartRotation;
			doLerp = lerp;
			// Without lerp the end pose is applied now, and UpdateImplementation takes its else
			// branch on every call.
			if (!doLerp)
			{
				cameraUsed.transform.localRotation = cameraEndRotation;
				cameraUsed.transform.localPosition = cameraEndPosition;
				
			}

			
			
		}
		
		protected override void OnDisactivatedImpl()
		{
		}
	
		public override void SetTargets(object iTarList)
		{
			// The argument must be a GameplayCameraManagerParam; anything else makes the as cast
			// null and the next line throw. Mates, opponents and elements all feed one bounding
			// rect, so their order does not matter.
			GameplayCameraManagerParam aParam = iTarList as GameplayCameraManagerParam;
			targetFirst = aParam.ball;
			List<List<Transform>> ListListAux = new List<List<Transform>>();
			
			ListListAux.Add(aParam.mates);
			ListListAux.Add(aParam.opponents);
			ListListAux.Add(aParam.elements);
			
			
			ComputeRectOfInterest(ListListAux);
		}
		
		protected override void UpdateImplementation ()
		{
			
			// Vector3, Quaternion and Mathf Lerp clamp t to 0..1, so the last step, which can push
			// lerpAmount past 1, lands exactly on the end pose.
			if(doLerp && lerpAmount <= 1)
			{
				lerpAmount += Time.fixedDeltaTime*lerpSpeed;
				cameraUsed.transform.localPosition = Vector3.Lerp(cameraStartPosition, cameraEndPosition, lerpAmount);
				cameraUsed.transform.localRotation = Quaternion.Lerp(cameraStartRotation, cameraEndRotation, lerpAmount);

				cameraUsed.fieldOfView = Mathf.Lerp(startFov, fieldOfView, lerpAmount);
				
			}
			else
			{
				// Reached once the move ends or when lerp is off; after that OnBehaviorFinishCkb
				// is called again on every later update.
				doLerp = false;
				lerpAmount = 0;
				OnBehaviorFinishCkb();
			}
			
		}
		
		
		public override void OnPostRender ()
		{
		
			
			
		}
		
		public override void DataFromLoad (Dictionary<string, object> obj)
		{
			base.DataFromLoad (obj);
			// Requires a param entry; a missing key makes the dictionary indexer throw
			// KeyNotFoundException.
			SetParam(obj["param"] as Dictionary<string, object>);
		}
		
		protected virtual void SetParam(Dictionary<string, object> param)
		{
			// float.Parse uses the current culture and throws on text that is not a number.
			camMinHeigth = float.Parse(DictionaryTool.GetValueString(param, "camMinHeigth", "7"));
			camMaxHeigth = float.Parse(DictionaryTool.GetValueString(param, "camMaxHeigth", "10"));
			camMinDistance = float.Parse(DictionaryTool.GetValueString(param, "camMinDistance", "5"));
			camMaxDistance = float.Parse(DictionaryTool.GetValueString(param, "camMaxDistance", "8"));
			rotDegAboutXAxis = float.Parse(DictionaryTool.GetValueString(param, "rotDegAboutXAxis", "60"));
			propFactLengthHigh = float.Parse(DictionaryTool.GetValueString(param, "propFactLengthHigh", "4"));
		}
		
		public override Dictionary<string, object> ObjectForSave ()
		{
			Dictionary<string, object> obj = base.ObjectForSave ();
			obj["id"] = "CameraBehindTarget";
			
			// The base must already have put a param dictionary here. Add throws ArgumentException
			// on a key that is already present. The keys match those read in SetParam, so a saved
			// object loads back.
			Dictionary<string, object> param = obj["param"] as Dictionary<string, object> ;
			
			param.Add("camMinHeigth", camMinHeigth);
			param.Add("camMaxHeigth", camMaxHeigth);
			param.Add("camMinDistance", camMinDistance);
			param.Add("camMaxDistance", camMaxDistance);
			param.Add("rotDegAboutXAxis", rotDegAboutXAxis);			
			param.Add("propFactLengthHigh", propFactLengthHigh);
			
			return obj;
		}
		
		//En caso de que quiera destruir el componente
		public override void Destroy()
		{
			base.Destroy();
			targetFirst = null;
		}
		
	}
	
	
	[System.Serializable]
	public class CameraBehindTargetDynamic : CameraBehindTarget
	{
		/// <summary>
		/// SetParam passes 0 as the default string for this key, unlike this initializer's 7.
		/// </summary>
		public float heigthDisplace = 7.0f;
		public float duration = 1.0f;
		private readonly Vector3 up = Vector3.up;
		/// <summary>
		/// Seconds since activation; reset there and grown by Time.deltaTime.
		/// </summary>
		private float time = 0.0f;

		/// <summary>
		/// One id for the type, from the hash of its name string, shared by all instances and also
		/// returned by InstanceBehaviourID.
		/// </summary>
		private static int behaviourID = "CameraBehindTargetDynamic".GetHashCode();
		public static int BehaviourID {get{return behaviourID;}}
		public override int InstanceBehaviourID {get{return behaviourID;}}

		public static CameraBehindTargetDynamic Create()
		{
			return ScriptableObject.CreateInstance<CameraBehindTargetDynamic>();
		}

		protected override void SetParam(Dictionary<string, object> param)
		{
			base.SetParam(param);
			
			heigthDisplace = float.Parse(DictionaryTool.GetValueString(param, "heigthDisplace", "0"));
			duration = float.Parse(DictionaryTool.GetValueString(param, "duration", "1"));
		}

		public override Dictionary<string, object> ObjectForSave()
		{
			Dictionary<string, object> obj = base.ObjectForSave ();
			obj["id"] = "CameraBehindTargetDynamic";
			
			Dictionary<string, object> param = obj["param"] as Dictionary<string, object> ;
			
			param.Add("heigthDisplace", heigthDisplace);
			param.Add("duration", duration);
			
			return obj;
		}

		protected override void OnActivatedImpl()
		{
			// The base computes the end pose and may snap to it; finish is then reported at once.
			// Because UpdateImplementation is overridden, the base lerp never runs: rotation stays
			// as base activation left it, and position comes only from cameraEndPosition.
			base.OnActivatedImpl ();
			OnBehaviorFinishCkb();
			enabled = true;
			time = 0;
		}
		
		protected override void UpdateImplementation ()
		{
			// t is time over duration and Lerp clamps it, so the camera rises to heigthDisplace
			// above the end point and stays there. Example: duration 1 and heigthDisplace 7 give
			// 3.5 units up after 0.5 s.
			this.cameraUsed.transform.localPosition = Vector3.Lerp(cameraEndPosition, cameraEndPosition + up*heigthDisplace, this.time / this.duration);
			time += Time.deltaTime;
		}
	}
		
	public class CameraDribblingParams{
		public Transform itarget;
		public Transform iball;
		public Transform iopponent;
		public Transform iplayer;
		public CameraDribblingParams(){}
	}
	
	[Serializable]
	public class CameraDribblingQTE : FreeCameraBehavior
	{
		private delegate void ExecuteFnc();
		
		Transform           target;
		Transform           opponent;
		/// <summary>
		/// Seconds into the current phase. Each Setup method resets it, except SetupStartDribbling,
		/// whose reset happens in the skipped first StartDribbling call.
		/// </summary>
		float timeCounter = 0.0f;
		[SerializeField] float successDuration = 1.0f;
		[SerializeField] float duration = 1.5f;

		// DribblingCamera params
		[SerializeField] Vector3 successPhaseCameraFrwOffset; // The offset in local coordinates of the transform of the player
		[SerializeField] Vector3 cameraRunningOffset; // The offset in local coordinates of the transform of the player
		Vector3 cameraSuccessOffsetPosTmp;
		[SerializeField] Vector3 successPhaseCameraTarget;
		[SerializeField] float successPhaseCameraDuration; // In seconds
		[SerializeField]
		AnimationCurve runningCameraRotMov;
		[SerializeField]
		float cameraSuccessFrwOffset;
		[SerializeField]
		float cameraSuccessUpOffset;
		[SerializeField] Vector3 successContinueCamOffset;
		[SerializeField]
		AnimationCurve dribblingCameraRotTimeScale;
		[SerializeField]
		AnimationCurve dribblingCameraMovTimeScale;
		[SerializeField]
		AnimationCurve successContinueCamTimeScale;
		[SerializeField]
		AnimationCurve preShootPhaseCamTimeScale;
		[SerializeField]
		AnimationCurve shootPhaseCamTimeScale;
		AnimationCurve movePhaseTimeScale;
		[SerializeField]
		AnimationCurve initialPhaseTimeScale;
		Vector3 goalPos;
		Transform ballTarget;
		[SerializeField] float startDribblingPhaseDur = 1.0f;
		Vector3 cameraInitialPos;
		Vector3 cameraInitialFw;
		[SerializeField] Vector3 targetOffset;
		[SerializeField] Vector3 initialTargetOffset;
		/// <summary>
		/// Starts as a serialized offset used by the move phase; SetupStartDribbling overwrites it
		/// with a normalized direction toward the opponent, which the later phases reuse.
		/// </summary>
		[SerializeField] Vector3 forwaDis;
		[SerializeField] Vector3 camFwrStartDribblinPhasegOffset;
		[SerializeField] Vector3 finalPhaseBallTargerOffset;
		[SerializeField] float finalPhaseDuration;
		bool skipFrame = true; // hack to skip first frame of the sequence
		Vector3 playerPos;
		[SerializeField] Vector3 fallPhaseCamDisplaceTarget;
		[SerializeField] float fallPhaseCamLerpDur;
		/// <summary>
		/// Per-frame step for the current phase, assigned by ChangePhase or by a phase that ends on
		/// its own, and run from LateUpdateImplementation.
		/// </summary>
		ExecuteFnc execute;
		Vector3 camRot;


		private static int behaviourID = "CameraDribblingQTE".GetHashCode();
		public static int BehaviourID {get{return behaviourID;}}
		public override int InstanceBehaviourID {get{return behaviourID;}}
		
		public static CameraDribblingQTE Create()
		{
			return ScriptableObject.CreateInstance<CameraDribblingQTE>();
		}

		protected override void FixedUpdateImplementation ()
		{
		
		}

		protected override void OnActivatedImpl()
		{
			mCamera.nearClipPlane 		 = nearClipPlane;
			mCamera.farClipPlane 		 = farClipPlane;
			// Order matters: SetupCamera sets goalPos and the offset signs, and ballTarget must be
			// fetched, before SetupMovePhase reads them. opponent must already have come from
			// SetTargets.
			SetupCamera();
			// retrieve references to objects
			GameObject go = MatchResourcesManager.Instance.GetObjectByID("Ball");
			ballTarget = go.transform;
			MatchResourcesManager.Instance.ReleaseObject(go);
			DribblingDirector m_director = GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);
			// UNKNOWN is not a listed case, so execute becomes Busy. SetupMovePhase places the
			// camera, but it stays still until the director reports a phase through the callback
			// registered below.
			ChangePhase(DribblingInfo.DRIBBLING_PHASE.UNKNOWN);
			SetupMovePhase();
			m_director.SetOnCameraCallback(ChangePhase);
			OnBehaviorFinishCkb();
		}
		
		protected override void UpdateImplementation ()
		{
			
			
		}
		protected override void LateUpdateImplementation()
		{
			// update position and direction in function of the current behaviour
			execute();
		}
		
		protected override void OnDisactivatedImpl()
		{
			mCamera.transform.parent = null;
		}
	
		public override void SetTargets(object iTarList)
		{
			// The argument must be a CameraDribblingParams, or the as cast gives null and the next
			// line throws. Only the target and opponent are kept.
			CameraDribblingParams aParam = iTarList as CameraDribblingParams;
			
			this.target = aParam.itarget;
			this.opponent = aParam.iopponent;
			
		}
		
		void InitializeCameraPosition()
		{
			mCamera.transform.position = target.position;
			
			mCamera.transform.LookAt(opponent.transform);
			
			mCamera.transform.eulerAngles = new Vector3(runningCameraRotMov.Evaluate(timeCounter), mCamera.transform.eulerAngles.y, mCamera.transform.eulerAngles.z);
		}

		void SetupCamera()
		{
			DribblingDirector m_director = GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);
			GameObject go = MatchResourcesManager.Instance.GetObjectByID("Stadium");
			Stadium stad = go.GetComponent<Stadium>();
			MatchResourcesManager.Instance.ReleaseObject(go);
			// The goal is the north centre when the side is North, and the south centre for any
			// other side.
			if(stad.side == Stadium.PlayerSide.North)
				goalPos = stad.StadiumNorth.goalCenter.position;
			else
				goalPos = stad.StadiumSouth.goalCenter.position;
			// Forces the sign of the x offsets by direction: RIGHT makes them positive, anything
			// else negative, and Abs keeps repeat activations stable. Example: targetOffset.x -2
			// becomes 2 for RIGHT and stays -2 otherwise.
			if(m_director.Dribbling_correct_direction == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.RIGHT)
			{
				this.targetOffset.x = Mathf.Abs(targetOffset.x);
				this.finalPhaseBallTargerOffset.x = Mathf.Abs(finalPhaseBallTargerOffset.x);
				this.initialTargetOffset.x = Mathf.Abs(initialTargetOffset.x);
			}
			else
			{
				this.targetOffset.x = Mathf.Abs(targetOffset.x)*-1;
				this.finalPhaseBallTargerOffset.x = Mathf.Abs(finalPhaseBallTargerOffset.x)*-1;
				this.initialTargetOffset.x = Mathf.Abs(initialTargetOffset.x)*-1;
			}
		}
		void SetupMovePhase()
		{
			timeCounter = 0.0f;
			// The camera first faces the goal only so TransformDirection expresses
			// initialTargetOffset in a goal-facing frame. It is then re-aimed from the ball toward
			// the opponent plus forwaDis, and that pose is saved as MovePhase's start.
			Vector3 fw = (goalPos - ballTarget.position).normalized;
			mCamera.transform.forward = fw;
			mCamera.transform.position = ballTarget.position + mCamera.transform.TransformDirection(initialTargetOffset);
			mCamera.transform.forward = (opponent.position + mCamera.transform.TransformDirection(forwaDis) - ballTarget.position).normalized;
			cameraInitialPos = mCamera.transform.position;
			cameraInitialFw = mCamera.transform.forward;

		}
		
		void MovePhase()
		{
			// Rebuilds the goal-facing frame every frame before applying offsets, so the target
			// point follows the ball.
			Vector3 fw = (goalPos - ballTarget.position).normalized;
			mCamera.transform.forward = fw;
			float movTime = timeCounter / duration;
			mCamera.transform.position = Vector3.Lerp(cameraInitialPos, ballTarget.position + mCamera.transform.TransformDirection(targetOffset), movTime);
			mCamera.transform.forward = Vector3.Lerp(cameraInitialFw, (opponent.position + mCamera.transform.TransformDirection(forwaDis) - ballTarget.position).normalized, movTime);
			timeCounter += Time.deltaTime;
			// After duration seconds, 1.5 by default, the phase moves on to StartDribbling by
			// itself, without a director call.
			if(timeCounter >= duration)
			{
				SetupStartDribbling();
				execute = StartDribbling;
			}
		}
		void SetupStartDribbling()
		{
			cameraInitialPos = mCamera.transform.position;
			cameraInitialFw = mCamera.transform.forward;
			// Direction from the camera's offset point to the opponent, kept in forwaDis for
			// StartDribbling's lerp and for the later phases.
			forwaDis = (opponent.transform.position - (mCamera.transform.position + mCamera.transform.TransformDirection(successPhaseCameraFrwOffset))).normalized;
			// timeCounter is not reset here; the first StartDribbling call leaves the camera
			// unmoved and zeroes it.
			skipFrame = true;
		}
		void StartDribbling()
		{
			float movTime = timeCounter / startDribblingPhaseDur;
			if(skipFrame)
			{
				skipFrame = false;
				timeCounter = 0;
			}
			else
			{
				// After startDribblingPhaseDur seconds Lerp clamps, so the camera keeps tracking
				// the target plus cameraRunningOffset until the phase changes.
				mCamera.transform.position = Vector3.Lerp(cameraInitialPos,target.position + mCamera.transform.TransformDirection(cameraRunningOffset), movTime);
				Vector3 direction = Vector3.Lerp(cameraInitialFw, forwaDis, movTime);
				mCamera.transform.forward = direction;
			}
			timeCounter += Time.deltaTime;
		}
		
		void SetupFallPhase()
		{
			cameraInitialPos = mCamera.transform.position;
			timeCounter = 0;
		}
		
		void FallPhase()
		{
			float movTime = timeCounter / fallPhaseCamLerpDur;
			// Only position moves, from the pose at entry toward the target plus an offset in the
			// camera's current frame; rotation is left as it was.
			mCamera.transform.position = Vector3.Lerp(cameraInitialPos,target.position + mCamera.transform.TransformDirection(fallPhaseCamDisplaceTarget), movTime);
			timeCounter += Time.deltaTime;
		}

		void SetupSuccessPhase()
		{
			timeCounter = 0;
			camRot = new Vector3(35, mCamera.transform.localEulerAngles.y, 0);
			cameraInitialPos = mCamera.transform.position;
		}
		void SuccessPhase()
		{
			float movTime = timeCounter / successPhaseCameraDuration;
			mCamera.transform.forward = (goalPos - mCamera.transform.position).normalized;
			mCamera.transform.position = Vector3.Lerp(cameraInitialPos,target.position + mCamera.transform.TransformDirection(successPhaseCameraTarget), movTime);
			// Blends from the look-at set above toward camRot (pitch 35, entry yaw, no roll), so
			// once movTime reaches 1 the rotation is exactly camRot.
			mCamera.transform.localEulerAngles = Vector3.Lerp(mCamera.transform.localEulerAngles, camRot, movTime);
			timeCounter += Time.deltaTime;
		}

		void SetupSuccessContinuePhase()
		{
			timeCounter = 0;
			cameraInitialFw = mCamera.transform.forward;
		}
		void SuccessContinuePhase()
		{
			Vector3 fw = (goalPos - target.position).normalized;
			mCamera.transform.forward = fw;
			float movTime = timeCounter / successDuration;
			timeCounter += Time.deltaTime;
			// Lerps from the current position, not a saved one, so each frame closes movTime of
			// the remaining gap; at movTime 0.5, half the distance left is covered.
			mCamera.transform.position = Vector3.Lerp(mCamera.transform.position,target.position + mCamera.transform.TransformDirection(successContinueCamOffset), movTime);
			mCamera.transform.forward = Vector3.Lerp(cameraInitialFw, (goalPos + mCamera.transform.TransformDirection(forwaDis) - mCamera.transform.position).normalized, movTime);

			if(timeCounter >= successDuration)
			{
				SetupFinallPhase();
				execute = FinalPhase;
			}
		}
		void SetupFinallPhase()
		{
			timeCounter = 0;
			cameraInitialPos = cameraUsed.transform.position;
			cameraInitialFw = cameraUsed.transform.forward;
		}
		void FinalPhase()
		{
			Vector3 fw = (goalPos - ballTarget.position).normalized;
			cameraUsed.transform.forward = fw;
			float movTime = timeCounter / finalPhaseDuration;
			cameraUsed.transform.position = Vector3.Lerp(cameraInitialPos, ballTarget.position + cameraUsed.transform.TransformDirection(finalPhaseBallTargerOffset), movTime);
			cameraUsed.transform.forward = Vector3.Lerp(cameraInitialFw, (goalPos + cameraUsed.transform.TransformDirection(forwaDis) - ballTarget.position).normalized, movTime);
			timeCounter += Time.deltaTime;
			// The finish request repeats every frame until the director switches phase, since
			// execute stays FinalPhase.
			if(timeCounter >= finalPhaseDuration)
			{
				DribblingDirector m_director = GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);
				m_director.ForceFinishCurrentPhase();
			}
		}
		void Busy(){}
		void ChangePhase(DribblingInfo.DRIBBLING_PHASE dribblingPhase)
		{
			// START_DRIBBLING and CHOOSE keep the current execute, so StartDribbling set by
			// MovePhase continues; any unlisted phase gives Busy.
			switch (dribblingPhase)
			{
			case DribblingInfo.DRIBBLING_PHASE.RUNNING:
				SetupMovePhase();
				execute = MovePhase;
				break;
			case DribblingInfo.DRIBBLING_PHASE.START_DRIBBLING:
				break;
			case DribblingInfo.DRIBBLING_PHASE.FALL:
				SetupFallPhase();
				execute = FallPhase;
				break;
			case DribblingInfo.DRIBBLING_PHASE.SUCCESS:
				SetupSuccessPhase();
				execute = SuccessPhase;
				break;
			case DribblingInfo.DRIBBLING_PHASE.CHOOSE:
				break;
			case DribblingInfo.DRIBBLING_PHASE.SUCCESS_CONTINUE:
				SetupSuccessContinuePhase();
				execute = SuccessContinuePhase;
				break;
			default:
				execute = Busy;
				break;
			}
		}
		
		public override void DataFromLoad (Dictionary<string, object> obj)
		{
			base.DataFromLoad (obj);
			SetParam(obj["param"] as Dictionary<string, object>);
		}
		
		/// <summary>
		/// Loads nothing, so the serialized fields keep their values.
		/// </summary>
		protected virtual void SetParam(Dictionary<string, object> param)
		{

		}
		
		public override Dictionary<string, object> ObjectForSave ()
		{
			Dictionary<string, object> obj = base.ObjectForSave ();
			// Saved with this id and no extra params, so SetParam has nothing to read back.
			obj["id"] = "CameraWithParentTransform";
			
			return obj;
		}
		
		//En caso de que quiera destruir el componente
		public override void Destroy()
		{
			target = null;
			base.Destroy();
		}
		

	}
}
