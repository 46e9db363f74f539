using UnityEngine;
using System.Collections.Generic;
using TeamSide = Stadium.PlayerSide;

namespace CameraBehavior {
	/// Class for free camera OnTop objects behavior.
	[System.Serializable]
	public class OnTopTargetBehavior : FreeCameraBehavior 
	{
		/// The target.
		public Transform target;
		
		/// <summary>
		/// The position from object.
		/// Position of the camera from the rectangle of interest.
		/// </summary>
		public Vector3 positionFromObject;
		/// <summary>
		/// The forward from object.
		/// The forward of the camera from the rectangle of interest's axe.
		/// </summary>
		public Vector3 forwardFromObject;

		/// <summary>
		/// The rectangle of interest.
		/// </summary>
		private Rect rectOfInterest;
		
		public Rect RectOfInterest
		{
			get { return rectOfInterest; }
			set { rectOfInterest = value; }
		}

		/// <summary>
		/// The smoothness used to interest rectangle orientation interpolations.
		/// </summary>
		public float smoothness = 1;
		
		/// <value>The fov.</value>
		public float fov = 60;

		private Vector3 startForward = Vector3.zero;
		
		/// <summary>
		/// Creation method.
		/// </summary>
		/// <returns>
		/// A FreeObjOnTopBehavior instance.
		/// </returns>
		public static OnTopTargetBehavior Create ()
		{
			// Behaviours are ScriptableObjects and must be created through CreateInstance, not
			// new.
			return ScriptableObject.CreateInstance<OnTopTargetBehavior> ();
		}
		
		/// <summary>
		/// Fixeds the update.
		/// </summary>
		protected override void FixedUpdateImplementation ()
		{

		}
		
		
		/// <summary>
		/// Raises the activated impl event.
		/// </summary>
		protected override void OnActivatedImpl ()
		{
			cameraUsed.fieldOfView = fieldOfView;
			cameraUsed.nearClipPlane = nearClipPlane;
			cameraUsed.farClipPlane = farClipPlane;
		}
		
		private void RotateRectLandscape ()
		{
			positionFromObject = Vector3.up * CameraUtility.GetCameraFar (rectOfInterest.width, fov);
			// The rect's other side is derived from the aspect, so the rect matches the screen.
			// For example, width 10 at aspect 1.5 gives height 15.
			rectOfInterest.height = rectOfInterest.width * mCamera.aspect;
		}
		
		private void RotateRectPortrait ()
		{
			positionFromObject = Vector3.up * CameraUtility.GetCameraFar (rectOfInterest.height, fov);
			rectOfInterest.width = rectOfInterest.height * mCamera.aspect;
		}
		
		private void RectOrientation (float angle)
		{
			
			// An angle from the x axis in [90,180) means the target faced away from +x, so the
			// portrait fit is used, with height as the driving dimension.
			if (angle >= 90 && angle < 180)
				RotateRectPortrait ();
			else
				RotateRectLandscape ();
		}
		
		/// <summary>
		/// Sets the targets.
		/// </summary>
		/// <param name='iTarList'>
		/// Interface target list.
		/// </param>
		public override void SetTargets (object iTarList)
		{
			GameplayCameraManagerParam objOnTopParam = iTarList as GameplayCameraManagerParam;
			target = objOnTopParam.ball;
			startForward = target.forward;
		}
		
		/// <summary>
		/// Raises the update event.
		/// </summary>
		protected override void UpdateImplementation ()
		{
			mCamera.fieldOfView = fov;
			
			// startForward is fixed in SetTargets, so the orientation choice does not follow the
			// ball's later rotation.
			RectOrientation (Mathf.Round (Mathf.Abs (Vector3.Angle (startForward, Vector3.right))));
			Vector3 rectCenter = Vector3.right * rectOfInterest.x + Vector3.forward * rectOfInterest.y;
			// The forward is computed from the camera position of the previous frame, before the
			// position is moved on the next line.
			mCamera.transform.forward = (rectCenter + forwardFromObject
								- mCamera.transform.localPosition).normalized;
			mCamera.transform.localPosition = rectCenter + positionFromObject;
			
			
			// Se ha realizado el back volteado para que se oriente bien la camara.
			
			mCamera.transform.localRotation =  Quaternion.LookRotation(mCamera.transform.forward,  RoundDirection(startForward));
		}
		
		/// <summary>
		/// Rounds the direction. If target forward is tending to 
		/// (1,0,0), (-1,0,0), (0,0,1) or (0,0,-1), returns its value truncated.
		/// </summary>
		/// <returns>
		/// The truncated direction value.
		/// </returns>
		/// <param name='direction'>
		/// Direction.
		/// </param>
		private Vector3 RoundDirection (Vector3 direction)
		{
			Vector3 ret = Vector3.back;
			float ang = Vector3.Angle (Vector3.forward, direction);
			// Directions mostly along x are snapped to ±forward, and the others to ±right, before
			// the result is negated. This makes the screen up vector one of the four axis
			// directions.
			if (ang >= 45 && ang < 135) {
				// The signed angle folds the left and right cases apart. Only the side with a
				// negative dot product lands in the forward branch; otherwise the value stays
				// back.
				ang *= Mathf.Sign (Vector3.Dot (Vector3.right, direction));
				
				if (ang < 0)
					ret = (Vector3.forward);
				
			} else
				ret = (Vector3.right * Mathf.Sign (Vector3.Dot (Vector3.forward, direction)));
			// The result is negated so the camera's up points against the snapped direction, as
			// the comment above the LookRotation call describes.
			return -ret;
		}
		
		
		/// <summary>
		/// Raises the post render event.
		/// </summary>
		public override void OnPostRender ()
		{
			
		}
		
		/// <summary>
		/// Datas from load.
		/// </summary>
		/// <param name='obj'>
		/// Object.
		/// </param>
		public override void DataFromLoad (System.Collections.Generic.Dictionary<string, object> obj)
		{
			base.DataFromLoad (obj);
			SetParam (obj ["param"] as System.Collections.Generic.Dictionary<string, object>);
		}
		
		private void SetParam (System.Collections.Generic.Dictionary<string, object> param)
		{
			// The current value is passed in, likely as the fallback when the string does not
			// parse.
			Vector3Exstension.TryParse (positionFromObject, DictionaryTool.GetValueString (param, "positionFromObject", "(0.0,0.0,0.0)"), out positionFromObject);
			Vector3Exstension.TryParse (forwardFromObject, DictionaryTool.GetValueString (param, "forwardFromObject", "(0.0,0.0,0.0)"), out forwardFromObject);
			// smoothness is parsed as a float, so a saved non-integer value such as "1.5" is
			// kept.
			smoothness = float.Parse (DictionaryTool.GetValueString (param, "smoothness", "1"));
		}
		
		/// <summary>
		/// Objects for save.
		/// </summary>
		/// <returns>
		/// Object.
		/// </returns>
		public override System.Collections.Generic.Dictionary<string, object> ObjectForSave ()
		{
			System.Collections.Generic.Dictionary<string, object> obj = base.ObjectForSave ();
			
			obj ["id"] = "OnTopTargetBehavior";
			System.Collections.Generic.Dictionary<string, object> par = obj ["param"] as System.Collections.Generic.Dictionary<string, object>;
			// Add throws if base.ObjectForSave already filled this key.
			par.Add ("positionFromObject", positionFromObject.ToString ());
			par.Add ("forwardFromObject", forwardFromObject.ToString ());
			par.Add ("smoothness", smoothness);
			
			
			return obj;
		}
		/// <summary>
		/// Sets the parameters from editor.
		/// </summary>
		public override void SetParamFromEditor ()
		{
			rectOfInterest.x = mCamera.transform.position.x;
			rectOfInterest.y = mCamera.transform.position.z;
			// The camera's world height is treated as the distance to the ground plane.
			float heigth = mCamera.transform.position.y;			
			
			/**
			 * If you don't consider the camera's angle placed over the rectangle of interest, 
			 * with FrustumHeight you can get a related vaule from the frustum and the fov 
			 * knowing the distance and the fov
			 */

			rectOfInterest.width = CameraUtility.GetFrustumHeight(heigth, fov);
			rectOfInterest.height = rectOfInterest.width * mCamera.aspect;
			Vector3 rectCenter = Vector3.right * rectOfInterest.x + Vector3.forward * rectOfInterest.y;
			// The offset is local position minus a world-derived centre. These agree only when the
			// camera has no parent transform, or its parent sits at the origin.
			positionFromObject = mCamera.transform.localPosition - rectCenter;

			forwardFromObject = mCamera.transform.localPosition
									+ mCamera.transform.forward * positionFromObject.magnitude 
									- rectCenter;
			
			mCamera.transform.localRotation = Quaternion.LookRotation (mCamera.transform.forward, target.forward);
			float angle = Mathf.Round (Mathf.Abs (Vector3.Angle (target.forward, Vector3.right)));
			
			// Same portrait rule as RectOrientation, here based on target.forward, so width and
			// height are swapped.
			if (angle >= 90 && angle < 180)
			{
				float width = rectOfInterest.width;
				float height = rectOfInterest.height;
				Swap (ref width, ref height);
				rectOfInterest.width = width;
				rectOfInterest.height = height;
			}
		}
		
		private void Swap (ref float a, ref float b)
		{
			// Arithmetic swap. With large floats it can lose precision, for example when the
			// values differ greatly in magnitude.
			a += b;
			b = a - b;
			a -= b;
		}
		
		/// <summary>
		/// Destroy this instance.
		/// </summary>
		public override void Destroy ()
		{
			base.Destroy ();
			
			target = null;
		}
		
		
	}

	/// Class for free camera OnTop objects behavior.
	[System.Serializable]
	public class OnTopTargetsBehavior : FreeCameraBehavior 
	{
		private Transform target;

		/// <summary>
		/// The limit area rect.
		/// </summary>
		private Rect limitAreaRect = new Rect (0, 0, 0, 0);

		/// <summary>
		/// The rectangle of interest.
		/// </summary>
		private Rect interestAreaRect = new Rect (0, 0, 0, 0);
		
		private Vector3 areaForward;
		
		/// <value>The fov.</value>
		public float fov = 75;
		
		private float ground;
		
		private float tanHalfFov;
		
		private float heightIncr = 1.5f;
		/// <summary>
		/// Creation method.
		/// </summary>
		/// <returns>
		/// A FreeObjOnTopBehavior instance.
		/// </returns>
		public static OnTopTargetsBehavior Create ()
		{
			return ScriptableObject.CreateInstance<OnTopTargetsBehavior> ();
		}
		
		/// <summary>
		/// Fixeds the update.
		/// </summary>
		protected override void FixedUpdateImplementation ()
		{
		}
		
		
		/// <summary>
		/// Raises the activated impl event.
		/// </summary>
		protected override void OnActivatedImpl ()
		{
			
			
			cameraUsed.fieldOfView = fieldOfView;
			cameraUsed.nearClipPlane = nearClipPlane;
			cameraUsed.farClipPlane = farClipPlane;
			
			
		}
		
		
		/// <summary>
		/// Computes the limit area. The limit area is only
		/// for the on top position of the camera. To compute
		/// the center of such area, is considered the  bigger
		/// rectangle of interest.
		/// </summary>
		/// <param name='topLeft'>
		/// Top edge of area limit for the down movement.
		/// </param>
		/// <param name='bottomRight'>
		/// Bottom edge of area limit for the up movement.
		/// </param>
		private void ComputeLimitArea(Transform topLeft, Transform bottomRight)
		{
			Vector3 topLeftPos = topLeft.position;
			Vector3 bottomRightPos = bottomRight.position;
			limitAreaRect.x = bottomRightPos.x;
			limitAreaRect.y = bottomRightPos.z;
			// The width is negative if topLeft has a smaller x than bottomRight; no normalisation
			// is done.
			limitAreaRect.width = topLeftPos.x - bottomRightPos.x;
			limitAreaRect.height = topLeftPos.z - bottomRightPos.z;
		}


		/// <summary>
		/// Computes the area of interest.
		/// </summary>
		/// <remarks>
		/// Change the Z by X because the representation.
		/// </remarks>
		/// <param name='firstListTargets'>
		/// First list targets. The first targets for this list are the player
		/// targets and goalkeepers.
		/// </param>
		/// <param name='secondListTargets'>
		/// Second list targets. The second targets for this list are the mates
		/// targets except those that are goalkeepers.
		/// </param>
		/// <param name='thirdListTargets'>
		/// Third list targets. The third targets for this list are the oponents
		/// and they goalkeepers.
		/// </param>
		/// <param name='player'>
		/// Player target.
		/// </param>
		private void ComputeRectOfInterest(List<Transform> firstListTargets, List<Transform> secondListTargets, List<Transform> thirdListTargets, Transform player)
		{
			int idxFirstAreaInit = 0, idxSecondAreaInit = 0, idxThirdAreaInit = 0;
			// The player is appended to the caller's list, so repeated calls with the same list
			// add duplicates. Duplicates do not change the bounds.
			if( player != null ) firstListTargets.Add(player);
			// The rect is seeded from the first element of the first non-empty list. The loop for
			// that list then starts at index 1, and the other lists start at 0. If all lists are
			// empty, the previous rect is kept.
			if(firstListTargets.Count > 0) {
				idxFirstAreaInit = 1;
				// The rect's y holds world z, since the view looks down on the ground plane.
				interestAreaRect.xMin = firstListTargets[0].position.x;
				interestAreaRect.yMin = firstListTargets[0].position.z;
				interestAreaRect.xMax = firstListTargets[0].position.x;
				interestAreaRect.yMax = firstListTargets[0].position.z;
			}
			else if(secondListTargets.Count > 0)
			{
				idxSecondAreaInit = 1;
				interestAreaRect.xMin = secondListTargets[0].position.x;
				interestAreaRect.yMin = secondListTargets[0].position.z;
				interestAreaRect.xMax = secondListTargets[0].position.x;
				interestAreaRect.yMax = secondListTargets[0].position.z;
			}
			else if(thirdListTargets.Count > 0) {
				idxThirdAreaInit = 1;
				interestAreaRect.xMin = thirdListTargets[0].position.x;
				interestAreaRect.yMin = thirdListTargets[0].position.z;
				interestAreaRect.xMax = thirdListTargets[0].position.x;
				interestAreaRect.yMax = thirdListTargets[0].position.z;
			}
			
			for(int fLT = idxFirstAreaInit; fLT < firstListTargets.Count; fLT++)
			{
				interestAreaRect.xMin = Mathf.Min(interestAreaRect.xMin, firstListTargets[fLT].position.x);
				interestAreaRect.yMin = Mathf.Min(interestAreaRect.yMin, firstListTargets[fLT].position.z);
				interestAreaRect.xMax = Mathf.Max(interestAreaRect.xMax, firstListTargets[fLT].position.x);
				interestAreaRect.yMax = Mathf.Max(interestAreaRect.yMax, firstListTargets[fLT].position.z);
			}

			for(int sLT = idxSecondAreaInit; sLT < secondListTargets.Count; sLT++)
			{
				interestAreaRect.xMin = Mathf.Min(interestAreaRect.xMin, secondListTargets[sLT].position.x);
				interestAreaRect.yMin = Mathf.Min(interestAreaRect.yMin, secondListTargets[sLT].position.z);
				interestAreaRect.xMax = Mathf.Max(interestAreaRect.xMax, secondListTargets[sLT].position.x);
				interestAreaRect.yMax = Mathf.Max(interestAreaRect.yMax, secondListTargets[sLT].position.z);
			}
			
			for(int tLT = idxThirdAreaInit; tLT < thirdListTargets.Count; tLT++)
			{
				interestAreaRect.xMin = Mathf.Min(interestAreaRect.xMin, thirdListTargets[tLT].position.x);
				interestAreaRect.yMin = Mathf.Min(interestAreaRect.yMin, thirdListTargets[tLT].position.z);
				interestAreaRect.xMax = Mathf.Max(interestAreaRect.xMax, thirdListTargets[tLT].position.x);
				interestAreaRect.yMax = Mathf.Max(interestAreaRect.yMax, thirdListTargets[tLT].position.z);
			}

		}
		
		/// <summary>
		/// Sets the targets.
		/// </summary>
		/// <param name='iTarList'>
		/// Interface target list.
		/// </param>
		public override void SetTargets (object iTarList)
		{
			GameplayCameraManagerParam objOnTopParam = iTarList as GameplayCameraManagerParam;
			target = objOnTopParam.ball;
			// Ground and orientation are taken from the stadium only while limitAreaRect is still
			// zero width. In the code shown, ComputeLimitArea is never called, so this runs on
			// every SetTargets call.
			if(limitAreaRect.width == 0)
			{
				if(objOnTopParam.north != null){
					areaForward = objOnTopParam.north.cornerFlagL.right;
					ground = objOnTopParam.north.cornerFlagL.position.y;
				}
				else
				{
					areaForward = objOnTopParam.south.cornerFlagL.right;
					ground = objOnTopParam.south.cornerFlagL.position.y;
				}
			}
			mCamera.fieldOfView = fov;
			// tanHalfFov is cached here, so changing fov takes effect only on the next SetTargets
			// call.
			tanHalfFov = Mathf.Tan(Mathf.Deg2Rad*(fov/2));
			
			// The mates list is mutated: the player is appended to it on every call.
			ComputeRectOfInterest(objOnTopParam.mates, objOnTopParam.opponents, objOnTopParam.elements, objOnTopParam.player);
		}
		
		/// <summary>
		/// Raises the update event.
		/// </summary>
		protected override void UpdateImplementation ()
		{
			// areaForward is flipped to point the same way as the ball's forward. It is used as
			// the LookAt up vector, so the top of the screen faces the ball's direction of play.
			areaForward *= Vector3.Dot(target.forward, areaForward) > 0? 1:-1;
			float newHeight;
			// Height needed to fit the rect of interest: each half extent is divided by the
			// tangent. For example, width 20 with fov 75 (tan 37.5° ≈ 0.767) gives 13.0; this is
			// then multiplied by heightIncr (default 1.5) to give 19.6.
			float hMin = (interestAreaRect.width/2) / tanHalfFov; 
			// Uses Camera.main's aspect, not mCamera's aspect.
			float wMin = (interestAreaRect.height/2) / (tanHalfFov * UnityEngine.Camera.main.aspect);
			newHeight = Mathf.Max(wMin ,hMin);
			newHeight *= heightIncr;
			
			mCamera.transform.position = interestAreaRect.center.x * Vector3.right
									+ interestAreaRect.center.y * Vector3.forward
									+ Vector3.up * newHeight;
						
			mCamera.transform.LookAt (	interestAreaRect.center.x * Vector3.right
										+ interestAreaRect.center.y * Vector3.forward
										+ Vector3.up * ground, areaForward);
			
			OnBehaviorFinishCkb ();
		}
		
		/// <summary>
		/// Datas from load.
		/// </summary>
		/// <param name='obj'>
		/// Object.
		/// </param>
		public override void DataFromLoad (System.Collections.Generic.Dictionary<string, object> obj)
		{
			base.DataFromLoad (obj);
			SetParam (obj ["param"] as System.Collections.Generic.Dictionary<string, object>);
		}
		
		private void SetParam (System.Collections.Generic.Dictionary<string, object> param)
		{
			float.TryParse (DictionaryTool.GetValueString(param, "heightIncrement", "1.5"), out heightIncr);
		}
		
		/// <summary>
		/// Objects for save.
		/// </summary>
		/// <returns>
		/// Object.
		/// </returns>
		public override System.Collections.Generic.Dictionary<string, object> ObjectForSave ()
		{
			System.Collections.Generic.Dictionary<string, object> obj = base.ObjectForSave ();
			
			obj ["id"] = "OnTopTargetsBehavior";
			System.Collections.Generic.Dictionary<string, object> par = obj ["param"] as System.Collections.Generic.Dictionary<string, object>;
			par.Add ("heightIncrement", heightIncr.ToString ());
			
			
			return obj;
		}
		
		
		/// <summary>
		/// Destroy this instance.
		/// </summary>
		public override void Destroy ()
		{
			base.Destroy ();
				
			target = null;
		}
		
		
	}
	
	/// <summary>
	/// Shoot camera dribbling.
	/// </summary>
	[System.Serializable]
	public class PreShootCameraDribbling : FreeCameraBehavior
	{
		//behaviour
		[SerializeField] private float duration = 1.5f;
		[SerializeField] private Vector3 cameraPreShootRot;
		[SerializeField] private AnimationCurve movePhaseTimeScale;
		[SerializeField] private AnimationCurve initialPhaseTimeScale;
		[SerializeField] private Vector3 initialTargetOffset;
		private delegate void ExecuteFnc();
		//cache variables
		private float timeCounter;
		private Vector3 goalDir;

		private Transform ballTarget;
		private Vector3 cameraInitialPos;
		private Vector3 cameraInitialFw;
		[SerializeField] private Vector3 targetOffset;
		[SerializeField] private Vector3 forwaDis;


		private ExecuteFnc execute;
		private static string behaviorName = "PreShootCameraDribbling";
		private static int id = behaviorName.GetHashCode();
		public static int BehaviourID { get{ return id; } }

		/// <summary>
		/// Create this instance.
		/// </summary>
		public static PreShootCameraDribbling Create()
		{
			return ScriptableObject.CreateInstance<PreShootCameraDribbling>();
		}
		/// <summary>
		/// Raises the activated impl event.
		/// </summary>
		protected override void OnActivatedImpl ()
		{
			cameraUsed.fieldOfView = fieldOfView;
			cameraUsed.nearClipPlane = nearClipPlane;
			cameraUsed.farClipPlane = farClipPlane;

			SetupCamera();

			// The ball transform is kept after the object is released back to the manager. It is
			// valid only while the manager keeps that object alive.
			GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
			this.ballTarget = ball.transform;
			MatchResourcesManager.Instance.ReleaseObject(ball);
			// Only the MOVE phase is ever selected, so InitialPhase and SetupInitialPhase are
			// never reached.
			ChangePhase(SHOOT_PHASE_CAMERA.MOVE);
			// This runs the first frame right away, so execute must already be set by ChangePhase.
			LateUpdateImplementation();
			OnBehaviorFinishCkb();
			enabled = true;
		}
		/// <summary>
		/// Raises the disactivated impl event.
		/// </summary>
		protected override void OnDisactivatedImpl ()
		{
		}
		public override void SetTargets (object iTarList)
		{
		}
		
		protected override void LateUpdateImplementation ()
		{
			execute();
		}
		private void SetupCamera()
		{
			DribblingDirector dirDribbling = GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);
			GameObject stadiumGO = MatchResourcesManager.Instance.GetObjectByID("Stadium");
			Stadium stadium = stadiumGO.GetComponent<Stadium>();
			MatchResourcesManager.Instance.ReleaseObject(stadiumGO);
			if(stadium.side == TeamSide.North){
				goalDir = stadium.StadiumNorth.goalCenter.position;
			}else{
				goalDir = stadium.StadiumSouth.goalCenter.position;
			}
			// The sign of the x offset follows the dribbling direction. The absolute value comes
			// first, so reactivation cannot leave it flipped.
			if(dirDribbling.Dribbling_correct_direction == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.RIGHT){
				this.targetOffset.x = Mathf.Abs(targetOffset.x);
				this.initialTargetOffset.x =  Mathf.Abs(initialTargetOffset.x);
			}else{
				this.targetOffset.x = (Mathf.Abs(targetOffset.x)) * -1f;
				this.initialTargetOffset.x = (Mathf.Abs(initialTargetOffset.x)) * -1f;
			}
		}
		private void SetupInitialPhase()
		{
			timeCounter = 0f;
			cameraInitialPos = cameraUsed.transform.position;
			cameraInitialFw = cameraUsed.transform.forward;

		}
		private void InitialPhase()
		{
			Vector3 ang = (goalDir - ballTarget.position).normalized;
			cameraUsed.transform.forward = ang;
			
			float counter = timeCounter/duration;
			cameraUsed.transform.position = Vector3.Lerp(cameraInitialPos, ballTarget.position + cameraUsed.transform.TransformDirection(initialTargetOffset), counter);
			cameraUsed.transform.forward = Vector3.Lerp( cameraInitialFw, (goalDir + cameraUsed.transform.TransformDirection(forwaDis) - ballTarget.position).normalized , initialPhaseTimeScale.Evaluate(counter) );
			if(timeCounter >= duration){
				OnBehaviorFinishCkb();
				ChangePhase(SHOOT_PHASE_CAMERA.MOVE );
			}
			timeCounter += Time.deltaTime;
		}
		private void SetupMovePhase()
		{
			timeCounter = 0f;
			cameraInitialPos = cameraUsed.transform.position;
			cameraInitialFw = cameraUsed.transform.forward;
		}
		private void MovePhase()
		{
			Vector3 ang = (goalDir - ballTarget.position).normalized;
			// The forward is set toward the goal first, so TransformDirection uses goal-relative
			// axes before the blended forward is applied.
			cameraUsed.transform.forward = ang;
			
			// Normalised progress over duration. It is not clamped, so Lerp caps at the end pose
			// after duration while timeCounter keeps growing.
			float counter = timeCounter/duration;
			cameraUsed.transform.position = Vector3.Lerp(cameraInitialPos, ballTarget.position + cameraUsed.transform.TransformDirection(targetOffset), counter);
			cameraUsed.transform.forward = Vector3.Lerp( cameraInitialFw, (goalDir + cameraUsed.transform.TransformDirection(forwaDis) - ballTarget.position).normalized , counter );
			timeCounter += Time.deltaTime;
		}

		private void ChangePhase(SHOOT_PHASE_CAMERA phase)
		{
			switch(phase){
				case SHOOT_PHASE_CAMERA.MOVE:
					this.enabled = true;
					SetupMovePhase();
					execute = MovePhase;
					break;
				default:
					this.enabled = false;
					break;
			}
		}
	}
	
	
	
	
	
	/// <summary>
	/// Blends the camera projection matrix between perspective and orthographic.
	/// </summary>
	public class ProjectionMatrixBlenderBehavior : FreeCameraBehavior
	{
		public float duration = 1f;
		public float orthoSize = 1.5f;
		public bool toOrtho = true;
		float smoothness = 1f;
		float time;
		Matrix4x4 from;
		Matrix4x4 to;

		/// <summary>
		/// Gets the name of the behavior
		/// </summary>
		/// <value>The name of the behavior.</value>
		private static string behaviorName = "ProjectionMatrixBlenderBehavior";
		/// <summary>
		/// Gets the name of the behavior.
		/// </summary>
		/// <value>The name of the behavior.</value>
		public static string BehaviorName { get{ return behaviorName; } }
		/// <summary>
		/// The identifier of this behavior.
		/// </summary>
		private static int id = behaviorName.GetHashCode();
		/// <summary>
		/// Gets the identifier of this behavior
		/// </summary>
		/// <value>The behaviour I.</value>
		public static int BehaviourID { get{ return id; } }
		/// <summary>
		/// Create this instance.
		/// </summary>
		public static ProjectionMatrixBlenderBehavior Create()
		{
			return ScriptableObject.CreateInstance<ProjectionMatrixBlenderBehavior>();
		}
		
		/// <summary>
		/// Fixeds the update.
		/// </summary>
		protected override void FixedUpdateImplementation ()
		{
			
		}
		/// <summary>
		/// Raises the activated impl event.
		/// </summary>
		protected override void OnActivatedImpl ()
		{
			cameraUsed.fieldOfView = fieldOfView;
			cameraUsed.nearClipPlane = nearClipPlane;
			cameraUsed.farClipPlane = farClipPlane;
			// from and to are built from the same parameters; toOrtho chooses which end is
			// perspective.
			from = toOrtho ? Matrix4x4.Perspective (fieldOfView, cameraUsed.aspect, nearClipPlane, farClipPlane) : Matrix4x4.Ortho (-orthoSize * cameraUsed.aspect, orthoSize * cameraUsed.aspect, -orthoSize, orthoSize, nearClipPlane, farClipPlane);
			to = toOrtho ? Matrix4x4.Ortho (-orthoSize * cameraUsed.aspect, orthoSize * cameraUsed.aspect, -orthoSize, orthoSize, nearClipPlane, farClipPlane) : Matrix4x4.Perspective (fieldOfView, cameraUsed.aspect, nearClipPlane, farClipPlane);
			time = 0;
		}
		/// <summary>
		/// Raises the disactivated impl event.
		/// </summary>
		protected override void OnDisactivatedImpl ()
		{
		}
		protected override void UpdateImplementation ()
		{
			// Blend factor in [0, ≥1]. With duration 1, one 0.5 s frame gives 0.5. It can exceed 1
			// before finish is signalled.
			smoothness = time/duration;
			cameraUsed.projectionMatrix = Matrix4x4Extension.MatrixLerp (from, to,  smoothness);
			time += Time.deltaTime;
			
			if (time >= duration){
				OnBehaviorFinishCkb ();
			}
		}
		
		/// <summary>
		/// Sets the targets.
		/// </summary>
		/// <param name='iTarList'>
		/// Interface target list.
		/// </param>
		public override void SetTargets (object iTarList)
		{
		}
		
		/// <summary>
		/// Datas from load.
		/// </summary>
		/// <param name='obj'>
		/// Object.
		/// </param>
		public override void DataFromLoad (System.Collections.Generic.Dictionary<string, object> obj)
		{
			base.DataFromLoad (obj);
			SetParam (obj ["param"] as System.Collections.Generic.Dictionary<string, object>);
		}
		
		private void SetParam (System.Collections.Generic.Dictionary<string, object> param)
		{
			duration = float.Parse (DictionaryTool.GetValueString (param, "duration", "1"));
			orthoSize = float.Parse (DictionaryTool.GetValueString (param, "orthoSize", "1.5"));
			toOrtho = bool.Parse (DictionaryTool.GetValueString (param, "toOrtho", "true"));
		}
		
		/// <summary>
		/// Objects for save.
		/// </summary>
		/// <returns>
		/// Object.
		/// </returns>
		public override System.Collections.Generic.Dictionary<string, object> ObjectForSave ()
		{
			System.Collections.Generic.Dictionary<string, object> obj = base.ObjectForSave ();
			
			obj ["id"] = "ProjectionMatrixBlenderBehavior";
			System.Collections.Generic.Dictionary<string, object> par = obj ["param"] as System.Collections.Generic.Dictionary<string, object>;
			// Values are stored unboxed, not as strings, while SetParam reads them back as strings
			// through DictionaryTool.
			par.Add ("duration", duration);
			par.Add ("orthoSize", orthoSize);
			par.Add ("toOrtho", toOrtho);
			
			return obj;
		}
		
		/// <summary>
		/// Reset this instance.
		/// </summary>
		public override void Reset ()
		{
			base.Reset ();
			time = 0f;
		}
		
		/// <summary>
		/// Destroy this instance.
		/// </summary>
		public override void Destroy ()
		{
			base.Destroy ();
		}
	}
	
	
	/// <summary>
	/// Shoot camera dribbling.
	/// </summary>
	[System.Serializable]
	public class ShootCameraDribbling : FreeCameraBehavior
	{
		[SerializeField] private Vector3 cameraShootRot;
		[SerializeField] private float cameraShootRightOffset;
		[SerializeField] private float cameraShootFrwOffset;
		[SerializeField] private float cameraShootUpOffset;
		[SerializeField] private AnimationCurve camTimeScale;

		private float timeCounter;
		private Vector3 goalDir;
		
		private Transform ballTarget;
		private Vector3 targetOffset;
		private float cameraShootFrwOffsetTMP;
		private static string behaviorName = "ShootCameraDribbling";
		private static int id = behaviorName.GetHashCode();
		public static int BehaviourID { get{ return id; } }

		/// <summary>
		/// Create this instance.
		/// </summary>
		public static ShootCameraDribbling Create()
		{
			return ScriptableObject.CreateInstance<ShootCameraDribbling>();
		}

		
		
		private void SetupCamera()
		{
			GameObject stadiumGO = MatchResourcesManager.Instance.GetObjectByID("Stadium");
			Stadium stadium = stadiumGO.GetComponent<Stadium>();
			MatchResourcesManager.Instance.ReleaseObject(stadiumGO);
			if(stadium.side == TeamSide.North){
				this.goalDir = stadium.StadiumNorth.goalCenter.right;
				this.cameraShootFrwOffsetTMP = cameraShootFrwOffset;
			}else{
				// On the south side the goal direction and the forward offset are negated, so the
				// camera leads toward the opposite goal.
				this.goalDir = -1f * stadium.StadiumSouth.goalCenter.right;
				cameraShootFrwOffsetTMP = cameraShootFrwOffset * -1f;
			}
			// The right offset goes to z and the forward offset to x, matching a pitch whose
			// length runs along x.
			this.targetOffset.z = cameraShootRightOffset;
			this.targetOffset.x = cameraShootFrwOffsetTMP;
			this.targetOffset.y = cameraShootUpOffset;
		}
		/// <summary>
		/// Raises the activated impl event.
		/// </summary>
		protected override void OnActivatedImpl ()
		{
			cameraUsed.fieldOfView = fieldOfView;
			cameraUsed.nearClipPlane = nearClipPlane;
			cameraUsed.farClipPlane = farClipPlane;
			
			SetupCamera();
			
			GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
			this.ballTarget = ball.transform;
			MatchResourcesManager.Instance.ReleaseObject(ball);
			timeCounter = 0f;
			OnBehaviorFinishCkb();
			enabled = true;
		}
		
		/// <summary>
		/// Raises the disactivated impl event.
		/// </summary>
		protected override void OnDisactivatedImpl ()
		{
		}
		
		/// <summary>
		/// Sets the targets.
		/// </summary>
		/// <param name='iTarList'>
		/// Interface target list.
		/// </param>
		public override void SetTargets (object iTarList)
		{			
		}
		
		protected override void LateUpdateImplementation ()
		{

			// Lerp with a factor scaled by deltaTime gives frame-rate-dependent exponential
			// easing. A factor above 1 snaps the camera to the target.
			cameraUsed.transform.position = Vector3.Lerp(cameraUsed.transform.position, ballTarget.position + targetOffset, Time.deltaTime * camTimeScale.Evaluate(timeCounter ));
			cameraUsed.transform.forward = Vector3.Lerp(cameraUsed.transform.forward, goalDir, Time.deltaTime * camTimeScale.Evaluate(timeCounter));
			// The current yaw is copied into the target rotation so that only pitch and roll are
			// eased toward cameraShootRot.
			this.cameraShootRot.y = cameraUsed.transform.localEulerAngles.y;
			// Euler angles are lerped component-wise, so a wrap such as 350 to 10 sweeps the long
			// way around.
			cameraUsed.transform.localEulerAngles = Vector3.Lerp(cameraUsed.transform.localEulerAngles, cameraShootRot, Time.deltaTime * camTimeScale.Evaluate(timeCounter));
			timeCounter += Time.deltaTime;
		}
	}

	/// <summary>
	/// Shoot camera near goal mouth.
	/// </summary>
	[System.Serializable]
	public class ShootCameraNearGoalMouth : FreeCameraBehavior 
	{
		/// <summary>
		/// The cam targets.
		/// </summary>
		private GameplayCameraManagerParam camTargets;
		[SerializeField] private float distanceForRotate = 5f;
		[SerializeField] private float duration = 3f;
		[SerializeField] private float timeScaleMaxDuration = 3f;

		[SerializeField] private AnimationCurve lerpCurve;
		[SerializeField] private AnimationCurve timeScaleCurve;

		[SerializeField] private Vector3 positionFromObjectStart;
		[SerializeField] private Vector3 positionFromObject;
		[SerializeField] private Vector3 positionFromObjectRotate;
		private float time;
		private Vector3 targetPos;
		private Vector3 goalPos;
		private float prevDist;
		private float timeScaleCounter;
		private bool goForward;

		private static string behaviorName = "ShootCameraNearGoalMouth";
		private static int id = behaviorName.GetHashCode();
		public static int BehaviourID { get{ return id; } }
		/// <summary>
		/// Create this instance.
		/// </summary>
		public static ShootCameraNearGoalMouth Create ()
		{
			return ScriptableObject.CreateInstance<ShootCameraNearGoalMouth> ();
		}

		/// <summary>
		/// Raises the activated impl event.
		/// </summary>
		protected override void OnActivatedImpl ()
		{
			cameraUsed.fieldOfView = fieldOfView;
			cameraUsed.nearClipPlane = nearClipPlane;
			cameraUsed.farClipPlane = farClipPlane;

			this.targetPos = camTargets.goalMouthPos;
			this.targetPos.y = camTargets.ball.position.y;
			time = 0f;
			// Absolute values first, so that repeated activations do not flip the sign twice.
			this.positionFromObjectStart.x = Mathf.Abs(positionFromObjectStart.x);
			this.positionFromObjectRotate.x = Mathf.Abs(positionFromObjectRotate.x);
			// The signs of the start and rotate offsets are opposite and depend on which side of
			// the goal mouth the goal lies along z. goalPos must already be set by SetTargets;
			// otherwise it is still zero.
			positionFromObjectStart.x = -Mathf.Sign(this.goalPos.z - this.targetPos.z) * positionFromObjectStart.x;
			positionFromObjectRotate.x = Mathf.Sign(this.goalPos.z - this.targetPos.z) * positionFromObjectRotate.x;
			this.timeScaleCounter = this.timeScaleMaxDuration;
			this.prevDist = (camTargets.ball.position - this.targetPos).magnitude;
			// Runs one frame at once so the camera is placed on the very first activated frame.
			// The time scale counter and the previous distance must already be set before this
			// call.
			LateUpdateImplementation();
			OnBehaviorFinishCkb ();
			this.enabled = true;
			// goForward is set after the immediate update, so that first update sees the value
			// left over from the previous activation.
			this.goForward = true;
		}

		/// <summary>
		/// Raises the disactivated impl event.
		/// </summary>
		protected override void OnDisactivatedImpl ()
		{
			// The time scale is global, so it must be restored here or the game stays in slow
			// motion after this behaviour ends.
			Time.timeScale = 1;
		}

		/// <summary>
		/// Sets the targets for the script
		/// </summary>
		/// <param name='iTarList'>
		/// Interface target list.
		/// </param>
		public override void SetTargets (object iTarList)
		{
			this.camTargets = iTarList as GameplayCameraManagerParam;
			// When north is null the goal position comes from the south stadium side; the inner
			// assignment only repeats the outer one.
			goalPos = camTargets.north != null ? camTargets.north.goalCenter.position : goalPos = camTargets.south.goalCenter.position;
		}
		/// <summary>
		/// Raises the update event.
		/// </summary>
		protected override void LateUpdateImplementation ()
		{
			targetPos = this.camTargets.goalMouthPos;
			this.targetPos.y = this.camTargets.ball.position.y;
			float dist = (camTargets.ball.position - this.targetPos).magnitude;

			// goForward latches off: once the ball stops closing on the goal mouth or the slow
			// motion budget runs out, it stays false for the rest of the activation.
			goForward = goForward && prevDist >= dist && timeScaleCounter >= 0;
			
			// Normalised distance: 0 at the goal mouth, 1 at distanceForRotate or beyond. With
			// distanceForRotate 5 and the ball 2.5 away, this gives 0.5.
			float lerpCurveCounter = Mathf.Clamp01(dist/distanceForRotate);

			Vector3 posicion = Vector3.Lerp(positionFromObjectStart, positionFromObject, Mathf.Clamp01(time/ duration));
			float questerniaCounter = lerpCurve.Evaluate(lerpCurveCounter);
			
			// Slow motion is driven by distance to the goal mouth; when goForward is false the
			// time scale returns to 1 every frame.
			Time.timeScale = goForward ? timeScaleCurve.Evaluate(lerpCurveCounter) : 1;
			
			Vector3 camaraRotation = Vector3.Lerp(posicion , positionFromObjectRotate, questerniaCounter);
			// The forward is set to the play direction first so that TransformDirection on the
			// next line places the offset relative to that direction, not to last frame's view.
			cameraUsed.transform.forward = camTargets.direction;
			cameraUsed.transform.position = camTargets.ball.position + cameraUsed.transform.TransformDirection(camaraRotation);
			// After the camera is placed, it is re-aimed straight at the ball.
			cameraUsed.transform.forward = (camTargets.ball.position - cameraUsed.transform.position).normalized;
			
			time += Time.deltaTime;
			// The slow motion budget only drains while the ball is inside distanceForRotate
			// (normalised distance below 1), so the budget counts time spent near the goal.
			timeScaleCounter -= lerpCurveCounter < 1 ? Time.deltaTime : 0f;
			prevDist = dist;
			
		}
	}
}
