/*
 * Predicts a ball's flight ahead of time by integrating its forces step by step with a fixed time
 * step, writing one state per step into a caller-supplied array. Callers run Init once, assign
 * PredictionArray, call SettingForce with the starting state, then call PredictAndStore until it
 * returns false, and finally read the path with GetPredictionValues. Each step reads entry i-1,
 * refreshes the shared cacheValues, fills the shared forces from the force system, and integrates
 * into entry i, bouncing off the floor and raycasting against walls. The kick impulse and spin
 * torque held in forces are consumed on the first step and zeroed afterwards.
 */
using UnityEngine;

public class BallPrediction : MonoBehaviour
{
	public enum PredictionResultType
	{
		OUT_OF_AREA,
		VELOCITY_ZERO,
		END_OF_FRAME
	}

	public enum PredictionStatus
	{
		READY,
		BUSY,
		COMPLETED
	}

	private struct Forces
	{
		public Vector3 impulse;
		public Vector3 angularTorque;
		public Vector3 externalForce;
		public Vector3 airDragForce;
		public Vector3 slidingFrictionForce;
		public Vector3 slidingTorque;
		public Vector3 rollingForce;
		public Vector3 rollingTorque;
		public Vector3 magnusEffect;
		public Vector3 gravity;
	}

	public struct PredictionValues
	{
		public Vector3 position;
		public float time;
		public Vector3 velocity;
		public Vector3 angularVel;
	}
		
	private struct CacheValues
	{
		public float isOnFloor;
		public float isMovingOnFloor;
		public float conditionToRoll;
		public float ballHasSpin;
		public float ballVelocityMagnitude;
		public float ballAngularVelocityMagnitude;
		public Vector3 ballAngularVelocityNormalized;
		public Vector3 rollingAxis;
		public Vector3 ballVelocityNormalized;
	}

	private PredictionStatus predictionStatus = PredictionStatus.READY;

	public LayerMask layerMaskWallColliders;

	private BallForcesSystem forceSystem;

	private float floorY;
	
	public static float deltaTime;
	
	private float inertialMoment;
	private float ballMass;
	
	private Stadium stadium;
	private float ballGroundBounciness;
	private bool movingBallCondition = true;
	/// <summary>
	/// Fraction of the ball radius removed when placing it against a wall; 0.3 leaves 70% of the
	/// radius.
	/// </summary>
	private float ballSkinWidth = 0.3f;
	private float gameAreaRectDisplace = 1.1505f;
	private StadiumBorders stadiumBorders;
	
	private PredictionValues[] predictionArray = null;
	/// <summary>
	/// Caps the path length: prediction stops once the next index would reach this value, so the
	/// array needs at least maxFramePredict entries, and never fewer than two.
	/// </summary>
	public int maxFramePredict = 10;
	private int currentPredictionArrayIndex = 0;
	private bool initialized = false;

	private Forces forces;
	private CacheValues cacheValues;

	private PredictionResultType outResultType;

	private bool isUnderTheFloor = false;
	
	public PredictionStatus STATUS{get{return predictionStatus;}}
	public PredictionValues[] PredictionArray{set{predictionArray = value;}}
	
	void Awake()
	{
		deltaTime = Time.fixedDeltaTime;
	}

	// Use this for initialization
	public void Init ()
	{
		forceSystem = GetComponent<BallForcesSystem>();

		ballMass = rigidbody.mass;

		GameObject stadiumObj = MatchResourcesManager.Instance.GetObjectByID("Stadium");
		stadium = stadiumObj.GetComponent<Stadium>();
		MatchResourcesManager.Instance.ReleaseObject(stadiumObj);
		// Top face of the ground box: its transform height plus the collider centre plus half its
		// height, e.g. ground at y 0 with centre 0 and size 1 gives a floor at 0.5.
		floorY = stadium.ground.transform.position.y + ((BoxCollider)stadium.ground.collider).center.y + ((BoxCollider)stadium.ground.collider).size.y/2;
		stadiumBorders = stadium.StadiumBorder;
		
		enabled = false;
	}

	public void SettingForce(Vector3 impulse, Vector2 spin, Vector3 startVelocity, Vector3 startAngularVelocity, Vector3 startPosition, Vector3 iExternalForce)
	{
		ballGroundBounciness = forceSystem.VerticalBounciness;

		// Moment of inertia of a solid sphere, 2/5·m·r²; a mass of 0.45 with radius 0.11 gives
		// about 0.00218.
		inertialMoment = 2f * (ballMass* (forceSystem.Radius * forceSystem.Radius)) / 5f;
		
		Vector3 outAngularTorqueVel = forceSystem.GetInitialAngularVelocityTorque(impulse, spin);
			
		forces.impulse = impulse;
		forces.externalForce = iExternalForce;
		forces.angularTorque = outAngularTorqueVel;

		// Entry 0 holds the starting state, so predictionArray must be assigned before this call.
		predictionArray[0].time = 0;
		predictionArray[0].position = startPosition;
		predictionArray[0].velocity = startVelocity;
		predictionArray[0].angularVel = startAngularVelocity;
		
		currentPredictionArrayIndex = 0;
		initialized = true;
	}

	public PredictionValues[] GetPredictionValues(out int arrayLength, out PredictionResultType resultType)
	{
		arrayLength = currentPredictionArrayIndex+1;
		resultType = outResultType;
		return predictionArray;
	}

	public bool PredictAndStore ()
	{
		predictionStatus = PredictionStatus.BUSY;
		// Advancing first makes Predict read the previous entry and write the new one at this
		// index.
		currentPredictionArrayIndex++;
		return Predict();
	}

	private void UpdateCacheValues(ref PredictionValues prevValues)
	{
		cacheValues.isOnFloor = forceSystem.IsOnFloor(prevValues.position, floorY);
		cacheValues.isMovingOnFloor = forceSystem.IsMovingOnFloor(cacheValues.isOnFloor, prevValues.velocity);
		cacheValues.conditionToRoll = forceSystem.CheckConditionToRoll(prevValues.angularVel, prevValues.velocity.sqrMagnitude);
		cacheValues.ballVelocityNormalized = prevValues.velocity.normalized;
		cacheValues.ballVelocityMagnitude = prevValues.velocity.magnitude;
		cacheValues.ballAngularVelocityMagnitude = prevValues.angularVel.magnitude;
		cacheValues.ballAngularVelocityNormalized = prevValues.angularVel.normalized;
		cacheValues.rollingAxis = forceSystem.GetRollingAxis(cacheValues.ballVelocityNormalized, Vector3.up);
		// Spin counts only above an angular speed of 0.5, giving the air drag a 1 or 0 flag.
		cacheValues.ballHasSpin = cacheValues.ballAngularVelocityMagnitude > 0.5f ? 1 : 0;
	}
	
	private void ComputeForces(ref PredictionValues prevValues, ref Forces outputForces)
	{
		// Gravity applies unless the ball is on the floor with neither upward velocity nor upward
		// impulse, in which case it is scaled to zero.
		float onFloorFloatCondition = outputForces.impulse.y > 0f || prevValues.velocity.y > 0f || cacheValues.isOnFloor < 1 ? 1f : 0f;  // check pre-impulse situation for the next frame... ball can be on floor but have impulse > 0f 
		outputForces.gravity = Physics.gravity*onFloorFloatCondition*ballMass;

		float frictionCoeff;
		outputForces.slidingFrictionForce = forceSystem.ComputeSlidingFriction(cacheValues.ballVelocityNormalized, cacheValues.isMovingOnFloor, cacheValues.conditionToRoll, out frictionCoeff);
		outputForces.slidingTorque = forceSystem.ComputeSlidingTorque(cacheValues.rollingAxis, frictionCoeff);

		outputForces.rollingForce = forceSystem.ComputeRollingForce(cacheValues.ballVelocityNormalized, cacheValues.conditionToRoll, cacheValues.isMovingOnFloor);
		outputForces.rollingTorque = forceSystem.ComputeRollingTorque(cacheValues.rollingAxis, cacheValues.ballAngularVelocityMagnitude, cacheValues.ballVelocityMagnitude, cacheValues.conditionToRoll, cacheValues.isMovingOnFloor);

		outputForces.airDragForce = forceSystem.ComputeAirDrag(cacheValues.ballVelocityNormalized, cacheValues.ballVelocityMagnitude, cacheValues.ballAngularVelocityMagnitude, cacheValues.ballHasSpin);
		outputForces.magnusEffect = forceSystem.ComputeMagnusEffect(cacheValues.isOnFloor, cacheValues.ballVelocityMagnitude, cacheValues.ballVelocityNormalized, cacheValues.ballAngularVelocityMagnitude, cacheValues.ballAngularVelocityNormalized);
	}

	private void ComputeOutputValues(ref PredictionValues previousValues, ref PredictionValues nextValues)
	{
		// angular velocity
		Vector3 initialAngular = Vector3.zero;
		// The kick's spin torque becomes an angular velocity once, on the first step, and is
		// cleared so later steps add nothing.
		if(forces.angularTorque != Vector3.zero)
		{
			initialAngular = forceSystem.GetInitialAngularVelocity(forces.angularTorque);
			forces.angularTorque = Vector3.zero;
		}

		Vector3 angularTorque = forces.slidingTorque / inertialMoment + forces.rollingTorque / inertialMoment;
		nextValues.angularVel = previousValues.angularVel + angularTorque * deltaTime + initialAngular;
		nextValues.angularVel.x = Mathf.Clamp(nextValues.angularVel.x, -Physics.maxAngularVelocity, Physics.maxAngularVelocity);
		nextValues.angularVel.y = Mathf.Clamp(nextValues.angularVel.y, -Physics.maxAngularVelocity, Physics.maxAngularVelocity);
		nextValues.angularVel.z = Mathf.Clamp(nextValues.angularVel.z, -Physics.maxAngularVelocity, Physics.maxAngularVelocity);
			
		// velocity
		Vector3 externalForceOnFloorCondition = forces.externalForce * (1f-cacheValues.isOnFloor);
		// The external force above enters the total only while the isOnFloor flag is zero, since
		// it is scaled by one minus that flag.
		Vector3 totalForce = forces.slidingFrictionForce+forces.gravity+forces.rollingForce+forces.airDragForce+forces.magnusEffect + externalForceOnFloorCondition;
		Vector3 velocityFromForces = totalForce/ballMass;

		Vector3 velocityFromImpulse = Vector3.zero;
		if(forces.impulse != Vector3.zero)
		{
			// Subtracting the previous velocity makes the impulse replace it rather than add to
			// it: with previous velocity (1,0,0), impulse (0,4.5,0) and mass 0.45, this is
			// (-1,10,0) and the new velocity becomes (0,10,0) plus the force term.
			velocityFromImpulse = forces.impulse/ballMass - previousValues.velocity;
			forces.impulse = Vector3.zero;
		}

		nextValues.velocity = previousValues.velocity + deltaTime * velocityFromForces + velocityFromImpulse;

		// A ball flagged on the floor but not moving along it, whose new velocity points down, is
		// bounced by CalculateCollision before the position is advanced from that velocity.
		if( cacheValues.isOnFloor > 0f && cacheValues.isMovingOnFloor < 1 && nextValues.velocity.y < 0 )
			isUnderTheFloor = true;

		if(isUnderTheFloor)
		{
			CalculateCollision(ref nextValues.position, ref nextValues.velocity, ref nextValues.angularVel);
			isUnderTheFloor = false;
		}
		
		nextValues.position = previousValues.position + nextValues.velocity * deltaTime;
		
		CalculateWallCollision(ref previousValues, ref nextValues);
		
		nextValues.time = previousValues.time+deltaTime;
	}
		
	private bool Predict ()
	{
		predictionStatus = PredictionStatus.BUSY;
		int previousIndex = currentPredictionArrayIndex-1;
			
		UpdateCacheValues(ref predictionArray[previousIndex]);
		ComputeForces(ref predictionArray[previousIndex], ref forces);
		ComputeOutputValues(ref predictionArray[previousIndex], ref predictionArray[currentPredictionArrayIndex]);
		
		bool movingBallCondition = ! CheckConditionToStopBall(predictionArray[currentPredictionArrayIndex].velocity.magnitude);
		bool inGameArea = stadiumBorders.GameAreaContains(predictionArray[currentPredictionArrayIndex].position, gameAreaRectDisplace);
		bool isInMaxPredictArea = (currentPredictionArrayIndex + 1 < maxFramePredict);
		bool continuePrediction = movingBallCondition && inGameArea && isInMaxPredictArea; 
		if(!continuePrediction)
		{
			predictionStatus = PredictionStatus.COMPLETED;
			// Leaving the area wins over the other reasons; inside the area a still ball gives
			// VELOCITY_ZERO and a moving one means the frame limit ended the run.
			outResultType = inGameArea?(movingBallCondition?PredictionResultType.END_OF_FRAME:PredictionResultType.VELOCITY_ZERO):PredictionResultType.OUT_OF_AREA;
		}
		return continuePrediction;
	}
		
	private bool CheckConditionToStopBall(float ballVelMagnitide)
	{
		// A ball counts as moving when faster than 0.01 or off the floor.
		bool isMoving = ballVelMagnitide > 0.01f || cacheValues.isOnFloor < 1f;
		if(isMoving)
		{
			// The field starts true and this is the only assignment to it, so a stop is reported
			// only after the ball has been seen moving on some earlier step during this
			// component's life.
			movingBallCondition = false;
		}
		
		if(!isMoving && !movingBallCondition)
			return true;
		
		return false;
	}
		
	private void CalculateCollision(ref Vector3 ballPosition, ref Vector3 velocity, ref Vector3 angularVel)
	{
		// Only impacts whose unit velocity has a y below -0.087 bounce; flatter ones just lose
		// their vertical velocity so the ball carries on along the floor.
		if(velocity.normalized.y < -0.087f) // angle < 85 degrees
		{
			float verticalVelocity;
			float verticalAngularSpeed;
			// Forward speed pairs with spin about x, sideways speed with spin about negative z,
			// each solved against the impact speed.
			forceSystem.ComputeVelOnCollision(velocity.z, angularVel.x, velocity.y, out verticalVelocity, out verticalAngularSpeed);
			
			float horizontalVelocity;
			float horizontalAngularVelocity;
			forceSystem.ComputeVelOnCollision(velocity.x, -angularVel.z, velocity.y, out horizontalVelocity, out horizontalAngularVelocity);
			
			velocity.y = -velocity.y*ballGroundBounciness;
			// Rebounds slower than the bounciness value are dropped: with bounciness 0.5, falling
			// at 0.8 gives 0.4 and is zeroed, falling at 4 gives 2 and is kept.
			velocity.y = velocity.y>ballGroundBounciness?velocity.y:0f;
			velocity.x = horizontalVelocity;
			velocity.z = verticalVelocity;
			
			angularVel.y = 0f;
			angularVel.x = verticalAngularSpeed;
			angularVel.z = -horizontalAngularVelocity;
		}
		else
		{
			velocity.y = 0f;
		}
	}
	
	private bool CalculateWallCollision (ref PredictionValues prevValues, ref PredictionValues nextValues)
	{
		RaycastHit hit;
		Vector3 origin = prevValues.position;
		Vector3 pointAtDistance = nextValues.position;
		// Casts from the previous to the new position, so a wall lying between the two samples is
		// found even when neither position touches it.
		if( forceSystem.DetectRaycastCollision(origin, pointAtDistance, layerMaskWallColliders, out hit) )
		{
			Collider ballCollider = forceSystem.collider;
			// The smallest bounds extent times 0.7 is used; an extent of 0.11 places the centre
			// 0.077 back from the hit point along the travel direction.
			float ballSkinRadius = Mathf.Min(ballCollider.bounds.extents.x, ballCollider.bounds.extents.y, ballCollider.bounds.extents.z);
			float effectiveBallRadius = ballSkinRadius*(1-ballSkinWidth);
			
			Vector3 direction = pointAtDistance - origin;
			float sqrMagnitude = direction.sqrMagnitude;
			float magnitude = Mathf.Sqrt(sqrMagnitude);
			nextValues.position = hit.point - (direction/magnitude) * (effectiveBallRadius);

			float bounciness = forceSystem.CalculateBounciness(forceSystem.VerticalBounciness, hit.collider.material.bounciness, hit.collider.material.bounceCombine);
			// The pre-step velocity is mirrored about the wall normal and scaled by the combined
			// bounciness.
			nextValues.velocity = bounciness * Vector3.Reflect(prevValues.velocity, hit.normal);

			float verticalVelocity;
			float verticalAngularSpeed;
			forceSystem.ComputeVelOnCollision(prevValues.velocity.z, -prevValues.angularVel.x, prevValues.velocity.y, out verticalVelocity, out verticalAngularSpeed);
			// Spin is rebuilt from the forward motion only, with equal and opposite x and z parts
			// and no y part.
			nextValues.angularVel = new Vector3(verticalAngularSpeed, 0, -verticalAngularSpeed);

			return true;
		}
		return false;
	}
}
