/*
 * Drives a ball's motion in two modes. In physics mode, FixedUpdate reads the Rigidbody each step
 * and adds floor friction, rolling resistance, Magnus lift and side force, air drag and an
 * optional external force, while OnCollisionEnter rewrites velocity and spin on floor bounces. In
 * kinematic mode, Update walks a caller-supplied array of predicted samples by elapsed time,
 * interpolating position and optionally bending it toward a target. The component disables itself
 * in Awake, Init sets floorY from the ground (it stays 0 until then), and StartSystem or
 * StartSystemKinematic enables it. A raycast hit during kinematic playback, or running out of
 * samples, hands the ball to physics with state copied from the array, and each entry into physics
 * fires a BallEvent; many per-step flags are 0/1 floats that switch force terms on and off by
 * multiplication.
 */
using UnityEngine;
using System;

public class BallForcesSystem : MonoBehaviour {
	/// <summary>
	/// Mask value placed on the event sent whenever the ball enters physics mode, from StartSystem
	/// or from a kinematic hand-over.
	/// </summary>
	public const uint PassKinematicToPhysics = 1;
	/// <summary>
	/// Layers tested by the kinematic-mode raycast between the current and next interpolated
	/// position.
	/// </summary>
	public LayerMask layerMask = new LayerMask ();

	#region Private members.
	private Vector3 ballVelocityNormalized = Vector3.zero;
	private Vector3 ballAngularVelocityNormalized = Vector3.zero;

	/// <summary>
	/// World Y of the top face of the ground box, set once by Init.
	/// </summary>
	private float floorY = 0f;

	/// <summary>
	/// Seconds accumulated in FixedUpdate while the component is enabled; cleared by StartSystem
	/// and Reset.
	/// </summary>
	private float elapsedTime;

	private float radiusBallCollider = 0f;

	private float verticalBouncing = 0f;
	
	/// <summary>
	/// Mass times gravity Y, set in Awake; with downward gravity it is negative, which is what
	/// turns the friction and rolling formulas against the direction of motion.
	/// </summary>
	private float mg = 0f;

	/// <summary>
	/// Velocity and spin saved at the end of each physics step for OnCollisionEnter; StartSystem
	/// zeroes them, so no floor bounce is computed until one step has run.
	/// </summary>
	private Vector3 lastVelocity = Vector3.zero;
	private Vector3 lastAngularVelocity = Vector3.zero;

	private Vector3 rollingAxis = Vector3.zero;
	private Vector3 forceAgainstRolling = Vector3.zero;

	private Vector3 localBallForward = Vector3.zero;
	private Vector3 localBallRight = Vector3.zero;
	private Vector3 startLocalTorqueAxis = Vector3.zero;
	
	/// <summary>
	/// 0/1 flags recomputed each step and used as multipliers to enable or zero force and torque
	/// terms.
	/// </summary>
	private float conditionToRoll = 0f;
	private float isOnFloor = 0f;
	private float isMovingOnFloor = 0f;

	private float ballVelocityMagnitude = 0f;
	float ballAngularVelocityMagnitude = 0f;
	float ballHasSpin = 0f;

	#endregion

	#region Editor settings.
	public float skinWidth = 0.1f;// Smaller number => smaller collision on raycasting.
	public float dynamicFloorFrictionCoeff = 0.2f;
	public float rollingDisplacementN = 0.001f; //Basically rolling friction.
	public float coeffRestitutionXZ = 0.3f;
	public float floorMovingTol = 0.009f;
	public float isOnFloorTol = 0.1f;
	/// <summary>
	/// Scales spin before the collision formula in ComputeVelOnCollision and is divided back out
	/// afterwards.
	/// </summary>
	public float onCollisionSpinAdjFactor;
	// startTorque =  startAngularVelocity * 0.4f * rigidbody.mass * Radius * Radius / deltaTime.
	// startTorque = startImpulse * spinAdjustmentFactor
	// startAngularVelocity = (startTorque / (0.4f * Mass * Radius * Radius)) / deltaTime
	public float spinAdjustmentFactor = 30f;
	#endregion

	#region Kinematic & Prediction Variables.
	/// <summary>
	/// The caller's prediction array, held by reference; kinematic collisions write corrected
	/// position, velocity and spin back into it, so the caller sees those changes.
	/// </summary>
	BallPrediction.PredictionValues[] predictedValue = null;
	bool ballFollowsPrediction = false;
	
	//SKinematic system attributes.
	int currentPredictionIndex = 0;
	/// <summary>
	/// Fraction of the way from sample currentPredictionIndex to the next one, used as the lerp
	/// weight.
	/// </summary>
	float currentDecimalIndex = 0f;
	int predictionValuesLength = 0;
	/// <summary>
	/// Accumulates frame seconds since kinematic playback started; dividing by
	/// BallPrediction.deltaTime turns it into a fractional sample index.
	/// </summary>
	float kinematicIndexIncrement = 0f;

	//Interpolation to kinematic target attributes.
	Vector3 kinematicTarget = Vector3.zero;
	/// <summary>
	/// Weight of the predicted path against kinematicTarget: 1 follows the path, 0 sits on the
	/// target.
	/// </summary>
	float kinematicTargetIntFactor = 0f;
	/// <summary>
	/// Distance from the ball to the target when the target was set, used as the divisor that
	/// shrinks the weight as the path nears the target; kept at 1 when unused so the division stays
	/// defined.
	/// </summary>
	float ballTargetInitialDistance = 0f;
	/// <summary>
	/// When 0 the target blend is switched off and the weight stays 1.
	/// </summary>
	float useInterpolationKinematicTarget = 0f;
	#endregion

	/// <summary>
	/// Multiplier on the Magnus force; 0 removes it, 1 applies it fully.
	/// </summary>
	private float magnusEffectActive = 1f;

	/// <summary>
	/// Cross-section area π·r² used by the drag and Magnus formulas.
	/// </summary>
	private float ballSection;
	public float Ro = 1.23f;//Air density.
	private bool isInitialized = false;
	/// <summary>
	/// Constant force added each physics step only while the ball is off the floor.
	/// </summary>
	private Vector3 externalForce = Vector3.zero;
	/// <summary>
	/// Lets CheckConditionToStopBall skip its first stop request after StartSystem.
	/// </summary>
	private bool frameSkippedFromStartSystem = false;


	#region Public members.
	public enum BallType { Kinematic, Physic };
	public class BallEvent:EventInfo {
		public BallType type;
	}
	public float Radius {
		get { return radiusBallCollider; }
	}
	public float FloorY {
		get { return floorY; }
	}
	public float VerticalBounciness {
		get { return verticalBouncing; }
		// Also writes the collider material, so engine bounces and the kinematic-collision bounce
		// combine use the same value.
		set { verticalBouncing = value;
			  collider.material.bounciness = value;
		}
	}
	private EventSupervisor ballEventSupervisor = new EventSupervisor();
	private BallEvent eventRes = new BallEvent();
	/// <summary>
	/// The ball raises only events carrying the PassKinematicToPhysics mask, through
	/// EventBallInPhysics.
	/// </summary>
	public void Subscribe(int iID, uint iMask, Action<EventInfo> iAction) {
		ballEventSupervisor.Subscribe(iID, iMask, iAction);
	}
	public void Unsubscribe(int iID) {
		if(ballEventSupervisor != null) {
			ballEventSupervisor.Unsubscribe(iID);
		}
	}
	public float ElapsedTimeFromStart {
		get { return elapsedTime; }
	}
	public float MagnusEffectActive {
		get { return magnusEffectActive; }
		set { magnusEffectActive = value; }
	}
	public float BallHasSpin {
		get { return ballHasSpin; }
	}
	public float Mass {
		get { return rigidbody.mass; }
	}
	public bool IsInitialized() {
		return isInitialized;
	}
	#endregion

	/// <summary>
	/// Starts disabled so Update and FixedUpdate do nothing until a Start method enables it;
	/// gravity is turned on only when physics mode begins. Radius uses only the X scale of the
	/// transform.
	/// </summary>
	private void Awake() {
		//Wait until the ground loads.
		enabled = false;
		rigidbody.useGravity = false;//Avoid force accumulation.
		radiusBallCollider = transform.localScale.x * ((SphereCollider)collider).radius;
		mg = rigidbody.mass * Physics.gravity.y;
		ballSection = Mathf.PI * radiusBallCollider * radiusBallCollider;
		verticalBouncing = collider.material.bounciness;
    }

	/// <summary>
	/// Top of the ground box: object Y plus the local box center and half the box height. Once
	/// initialized, later calls are ignored.
	/// </summary>
	public void Init(GameObject ground) {
		if(!isInitialized) {
			floorY = ground.transform.position.y +
					 ((BoxCollider)ground.collider).center.y +
					 ((BoxCollider)ground.collider).size.y / 2;
			isInitialized = true;
		}
	}

	private void OnDestroy() {

	}

	/// <summary>
	/// Stores the point the kinematic path bends toward and resets the weight to 1. Example: a
	/// target 10 units away gives a divisor of 10; when the interpolated path later passes 2 units
	/// from the target, the weight is 0.2 and the result is 0.2·path + 0.8·target.
	/// </summary>
	public void SetKinematicTarget(Vector3 targetPos) {
		kinematicTarget = targetPos;
		Vector3 ballInitialPos = transform.position;
		ballTargetInitialDistance = (targetPos - ballInitialPos).magnitude;
		kinematicTargetIntFactor = 1;
		useInterpolationKinematicTarget = 1;
		//If initial position is equal to target position.
		if(ballTargetInitialDistance < 0.001f) {
			ballTargetInitialDistance = 1;// To avoid resulting division = 0.
			useInterpolationKinematicTarget = 0;
		}
	}

	/// <summary>
	/// Reset must run first because it clears prediction state; SetKinematic then makes the body
	/// kinematic and its collider a trigger, so only the raycast in MoveBallKinematic detects hits.
	/// Only the first length entries of values are read.
	/// </summary>
	public void StartSystemKinematic(ref BallPrediction.PredictionValues[] values, int length, 
									 Vector3 targetPosition = new Vector3(), bool useInterpolation = false) {
		Reset();
		SetKinematic();

		predictedValue = values;
		ballFollowsPrediction = true;
		currentPredictionIndex = 0;
		predictionValuesLength = length;
		enabled = true;
		kinematicIndexIncrement = 0f;

		//To interpolate position towards target instead of using last to last position.
		useInterpolationKinematicTarget = 0;
		ballTargetInitialDistance = 1;
		// SetKinematicTarget turns the blend off again when the target is within 0.001 of the
		// ball.
		if(useInterpolation) {
			useInterpolationKinematicTarget = 1;
			SetKinematicTarget(targetPosition);

		}
	}

    /// <summary>
    /// Switches to physics mode: clears the kinematic flag, applies the launch impulse and a spin
    /// impulse derived from spinPosition, and enables the component so FixedUpdate adds forces from
    /// the next step. iExternalForce stays in effect until Reset.
    /// </summary>
    public void StartSystem(Vector3 Impulse, Vector2 spinPosition, Vector3 iExternalForce) {
		ballFollowsPrediction = false;
		elapsedTime = 0f;
		externalForce = iExternalForce;
		rigidbody.isKinematic = false;
		this.rigidbody.collider.isTrigger = false;
		rigidbody.useGravity = true;
		rigidbody.AddForce(Impulse, ForceMode.Impulse);
        rigidbody.AddTorque(GetInitialAngularVelocityTorque(Impulse, spinPosition), ForceMode.Impulse);
		lastVelocity = Vector3.zero;
		lastAngularVelocity = Vector3.zero;
		// Rearms the one-step delay in CheckConditionToStopBall for this shot.
		frameSkippedFromStartSystem = false;
		enabled = true;
		EventBallInPhysics();
	}

	/// <summary>
	/// Disabling first stops Update and FixedUpdate before Reset zeroes velocity and puts the body
	/// to sleep.
	/// </summary>
	public void StopSystem() {
		enabled = false;
		Reset();
	}

	public void SetKinematic() {
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		this.rigidbody.collider.isTrigger = true;
	}

	/// <summary>
	/// Returns the body to a sleeping, non-kinematic state with gravity on and clears every
	/// kinematic field; lastVelocity and frameSkippedFromStartSystem are left as they are.
	/// </summary>
	private void Reset() {
		rigidbody.isKinematic = false;
		this.rigidbody.collider.isTrigger = false;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.velocity = Vector3.zero;
		rigidbody.Sleep();
		rigidbody.useGravity = true;
		elapsedTime = 0f;
		predictedValue = null;
		externalForce = Vector3.zero;
		lastAngularVelocity = Vector3.zero;

		// Kinematic related variables.
		ballFollowsPrediction = false;
		currentPredictionIndex = 0;
		predictionValuesLength = 0;
		kinematicIndexIncrement = 0f;
		kinematicTargetIntFactor = 0f;
		kinematicTarget = Vector3.zero;
		useInterpolationKinematicTarget = 0f;
	}

    /// <summary>
    /// Turns a 2D spin offset into a torque impulse; only the impulse direction matters because it
    /// is normalized. Example: spin (0, 1), Radius 0.11 and spinAdjustmentFactor 30 give 0.11 along
    /// the ball's right axis, times 30, so 3.3 about that axis.
    /// </summary>
    public Vector3 GetInitialAngularVelocityTorque(Vector3 startImpulse, Vector2 startSpin) {
		//Inverse signal because, negative sidespin means to right and
		//positive to left.
		startSpin.x *= -1;

		Vector2 start2DForceApplication = startSpin * radiusBallCollider;
		
		ComputeLocalBallTransform(startImpulse, start2DForceApplication);
		
		Vector3 startAngularVelocityTorque = startLocalTorqueAxis;


        return startAngularVelocityTorque * spinAdjustmentFactor;
    }




	//Compute velocity to write on inspector.
    public Vector3 GetInitialAngularVelocity(Vector3 startAngularTorque) {
        // Divides by 0.4·mass·Radius², the same term used in the spinAdjustmentFactor notes.
        return startAngularTorque / (0.4f * rigidbody.mass * Radius * Radius);
    }

	public float GetSpinFactor(float ballAngularVelocityMagnitude, float ballVelocityMagnitude) {
		// Ratio of surface speed Radius·ω to linear speed; 0 when the ball is still. Example:
		// Radius 0.11, ω 20 and speed 10 give 0.22.
		return ballVelocityMagnitude != 0 ? (Radius * ballAngularVelocityMagnitude) / ballVelocityMagnitude : 0;
	}

	public float GetSideSpinFactor(Vector3 ballAngularVelocity, float ballVelocityMagnitude) {
		// Same ratio using only spin about the vertical axis.
		return ballVelocityMagnitude != 0 ? (Radius * Mathf.Abs(ballAngularVelocity.y)) / ballVelocityMagnitude : 0;
	}

	public float GetLiftSpinFactor(Vector3 ballAngularVelocity, float ballVelocityMagnitude) {
		// Same ratio using only spin about the horizontal axes.
		Vector3 angularVelocityOnlyXZ = ballAngularVelocity;
		angularVelocityOnlyXZ.y = 0;
		return ballVelocityMagnitude != 0 ? (Radius * angularVelocityOnlyXZ.magnitude) / ballVelocityMagnitude : 0;
	}

	public float GetVelocityMagnitude() {
		return ballVelocityMagnitude;
	}

	public Vector3 GetVelocityNormalized() {
		return ballVelocityNormalized;
	}

	public float GetAngularVelocityMagnitude() {
		return ballAngularVelocityMagnitude;
	}

	public Vector3 GetAngularVelocityNormalized() {
		return ballAngularVelocityNormalized;
	}
	
	
	/// <summary>
	/// Returns 1 when the bottom of the sphere is less than isOnFloorTol above floorY. Example:
	/// center Y 0.2, radius 0.11 and floor 0 give a gap of 0.09, below the default 0.1, so 1. A
	/// ball below the floor also counts.
	/// </summary>
	public float IsOnFloor(Vector3 position, float floorY) {
		float yMinusFloor = position.y - radiusBallCollider - floorY;
		return yMinusFloor < isOnFloorTol ? 1f : 0f;
	}
	
	/// <summary>
	/// 1 only when on the floor, with X or Z speed above floorMovingTol and Y speed within it, so a
	/// bouncing ball gets no floor friction.
	/// </summary>
	public float IsMovingOnFloor(float isOnFloor, Vector3 velocity) {
		float isXZAdmissible = (Mathf.Abs(velocity.x) > floorMovingTol ||
								Mathf.Abs(velocity.z) > floorMovingTol) ? 1f : 0f;
		float isYAdmissible = Mathf.Abs(velocity.y) > floorMovingTol ? 0f : 1f;
		return isOnFloor * isXZAdmissible * isYAdmissible;
	}
	
	/// <summary>
	/// Returns 1 when the surface speed from horizontal-axis spin exceeds the linear speed,
	/// comparing squares to avoid square roots. Example: spin 100 rad/s about X with Radius 0.11
	/// gives 11 against a speed of 10, so 1.
	/// </summary>
	public float CheckConditionToRoll(Vector3 angularVelocity, float sqrVelocityMagnitude) {
		Vector3 yAxisAngularVelocity = angularVelocity;
		yAxisAngularVelocity.y = 0f;
		return (yAxisAngularVelocity.sqrMagnitude * radiusBallCollider * radiusBallCollider) > sqrVelocityMagnitude
			? 1f : 0f;
	}


	/**
	 * From initial impulse and position relative to shady spot.
	 * Compute ball direction vector: direction.
	 * Compute local ball forward: direction projected on the horizontal plane.
	 * Compute ball right: cross(upVector, localBallForward).
	 * Compute start angular velocity axis direction:
	 * localAxis = spot.y * localBallRight + spot.x * upVector.
	 */
	void ComputeLocalBallTransform(Vector3 ballDirection, Vector2 spinPosition) {
		// A zero impulse falls back to gravity so a direction exists; if the first cross product
		// comes out zero, a second one against Vector3.forward is tried. Results go into fields
		// read by GetInitialAngularVelocityTorque.
		if(ballDirection == Vector3.zero) {
			ballDirection = Physics.gravity;
		}
		localBallForward = ballDirection.normalized;
		localBallForward.y = 0;
		localBallRight = Vector3.Cross(Vector3.up, localBallForward).normalized;
		if(localBallRight == Vector3.zero) {
			localBallRight = Vector3.Cross(localBallForward, Vector3.forward).normalized;
		}
		startLocalTorqueAxis = spinPosition.y * localBallRight + Vector3.up * spinPosition.x;
	}



	/// <summary>
	/// Zeroes motion when the ball is slower than 0.05 on the floor, but the first time this holds
	/// after StartSystem the stop is deferred to a later step. The flag is not cleared when the
	/// condition lapses, so only one deferral happens per shot.
	/// </summary>
	private void CheckConditionToStopBall(float ballVelMagnitide) {
		bool stopBall = ballVelMagnitide < 0.05f && isOnFloor > 0f;
		//Sometimes a collision is not detectable due to abrupt ball lost of kinetic energy.
		//In order be sure that this type of collision will be correctly detected, 
		//allow the method to pass through this condition at least once before stopping the ball. 
		if(stopBall && !frameSkippedFromStartSystem) {
			frameSkippedFromStartSystem = true;
			stopBall = false;
		}
		if(stopBall && frameSkippedFromStartSystem) {
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.velocity = Vector3.zero;
			rigidbody.Sleep();
		}
	}

	/// <summary>
	/// Drag is 0.5·ρ·A·v² times a coefficient, pointing against velocity. ballHasSpin is 0 or 1, so
	/// exactly one table applies: the speed-only one at 0.5 rad/s or less, the spin-factor one
	/// above it.
	/// </summary>
	public Vector3 ComputeAirDrag(Vector3 ballVelocityNormalized, float ballVelocityMagnitude, 
								  float ballAngularMagnitude, float ballHasSpin) {

	float pressureDrag = 0.5f * Ro * ballSection * ballVelocityMagnitude * ballVelocityMagnitude;
	float spinFactorMagnitude = GetSpinFactor(ballAngularMagnitude, ballVelocityMagnitude);
	
	float cdNoSpin = AirDrag_Speed_NoSpin.GetAirDragCd(ballVelocityMagnitude);
	float cdSpin = AirDrag_SpinFactor.GetAirDragCd(spinFactorMagnitude, ballVelocityMagnitude);
	
	float dragNoSpin = cdNoSpin * pressureDrag;
	float dragSpin   = cdSpin   * pressureDrag;
	
	return dragNoSpin * -ballVelocityNormalized * (1 - ballHasSpin) + 
			dragSpin   * -ballVelocityNormalized * ballHasSpin;
}

	
/// <summary>
/// Sums two Magnus parts, each 0.5·ρ·A·v²·Cm: horizontal-axis spin crossed with velocity gives lift
/// or dip, and vertical-axis spin crossed with velocity gives sideways curve. Each axis is zeroed
/// when its spin part is below FLOAT_ZERO, and the total is zero on the floor and scaled by
/// MagnusEffectActive.
/// </summary>
public Vector3 ComputeMagnusEffect(float isOnFloor, float ballVelocityMagnitude, Vector3 velNormalized, 
									float angMagnitude, Vector3 angVelNormalized) {
	
	// Compute axis of magnus effect.
	Vector3 magnusOnlyXZAxis = angVelNormalized;
		magnusOnlyXZAxis.y = 0;
	if(magnusOnlyXZAxis.sqrMagnitude < MATH_CONSTANT.FLOAT_ZERO) {
		magnusOnlyXZAxis = Vector3.zero;
	} else {		
		Vector3 crossA = Vector3.Cross(magnusOnlyXZAxis, velNormalized);
		magnusOnlyXZAxis = crossA.normalized;
	}
	// Coefficient for the lift part, from horizontal-axis spin only.
	float spinFactorMagnitude = GetLiftSpinFactor(angVelNormalized * angMagnitude, ballVelocityMagnitude);
	float cm = Magnus_SpinFactor.GetMagnusCm(spinFactorMagnitude, ballVelocityMagnitude);

	// Compute magnus effect force magnitude.
	float magnusEffectBallVelocity = 0.5f * Ro * 
									 ballSection *
									 ballVelocityMagnitude * 
									 ballVelocityMagnitude * 
									 cm;



		// Only along Y axis.
	Vector3 magnusOnlyYAxis = angVelNormalized;
		magnusOnlyYAxis.x = magnusOnlyYAxis.z  = 0f;
	if(magnusOnlyYAxis.sqrMagnitude < MATH_CONSTANT.FLOAT_ZERO) {
		magnusOnlyYAxis = Vector3.zero;
	} else {		
		Vector3 crossY = Vector3.Cross(magnusOnlyYAxis, velNormalized);
		magnusOnlyYAxis = crossY.normalized;
	}
	// Compute magnus effect force magnitude.
	float spinFactorSideMagnitude = GetSideSpinFactor(angVelNormalized * angMagnitude, ballVelocityMagnitude);
	// Coefficient for the side part, from vertical-axis spin only.
	float cmSide = Magnus_SpinFactor.GetMagnusCm(spinFactorSideMagnitude, ballVelocityMagnitude);

	float magnusEffectSide = 0.5f * Ro * 
									 ballSection *
									 ballVelocityMagnitude * 
									 ballVelocityMagnitude * 
									 cmSide;

	Vector3 magnusForce = magnusOnlyXZAxis * magnusEffectBallVelocity + 
						  magnusOnlyYAxis * magnusEffectSide;

	return (1.0f - isOnFloor) * magnusForce * MagnusEffectActive;
}

/// <summary>
/// Torque from floor friction about the rolling axis; zero whenever friction is zero, so it acts
/// only while sliding on the floor.
/// </summary>
public Vector3 ComputeSlidingTorque(Vector3 rollingAxis, float dynamicFrictionForceMagnitude) {
	Vector3 slidingTorque = rollingAxis * 
							dynamicFrictionForceMagnitude * 
							Radius;
	return slidingTorque;
}

/// <summary>
/// μ·m·g applies only while moving on the floor and not rolling; with negative mg the magnitude is
/// negative and the force points against velocity. Example: μ 0.2, mass 0.45 and g −9.81 give about
/// −0.88 N.
/// </summary>
public Vector3 ComputeSlidingFriction(Vector3 ballVelocityNormalized, float isMovingOnFloor, float conditionToRoll, out float dynamicFrictionForceMagnitude) {
	dynamicFrictionForceMagnitude = dynamicFloorFrictionCoeff * 
													mg * 
													isMovingOnFloor *
													(1f - conditionToRoll);
	Vector3 dynamicFrictionForce = ballVelocityNormalized * dynamicFrictionForceMagnitude;

	return dynamicFrictionForce;
}

public Vector3 ComputeRollingForce(Vector3 ballVelocityNormalized, float conditionToRoll, float isMovingOnFloor) {
	// Applies only while rolling on the floor; the two negations with negative mg leave a force
	// against velocity of size 2.5·|mg|·rollingDisplacementN/Radius. The result is stored in a
	// field as well as returned.
	forceAgainstRolling = 2.5f * 
						-(mg * rollingDisplacementN / radiusBallCollider) * 
						-ballVelocityNormalized * 
						conditionToRoll *
						isMovingOnFloor;
	return forceAgainstRolling;
}

public Vector3 ComputeRollingTorque(Vector3 rollingAxis, float ballAngularVelocityMagnitude, float ballVelocityMagnitude,
							 float conditionToRoll, float isMovingOnFloor) {
	// Proportional to Radius·ω − v, the mismatch between surface speed and linear speed, along the
	// rolling axis; zero when they match or when not rolling on the floor.
	Vector3 rollingTorque = rollingAxis *
							0.4f * 
							rigidbody.mass * 
							radiusBallCollider *
							(ballAngularVelocityMagnitude * radiusBallCollider - ballVelocityMagnitude) *
							conditionToRoll *
							isMovingOnFloor;
	return rollingTorque;
}

/// <summary>
/// Horizontal axis perpendicular to travel; zero when velocity is zero or vertical.
/// </summary>
public Vector3 GetRollingAxis(Vector3 normalizedVelocity, Vector3 upVector) {
	return Vector3.Cross(normalizedVelocity, upVector).normalized;
}

/// <summary>
/// Lerps between sample i and i+1 by currentDecimalIndex, then blends the result toward
/// kinematicTarget; the caller keeps i+1 inside the array.
/// </summary>
Vector3 InterpolateKinematicPositionByTime() {
	int indexIncremented = currentPredictionIndex + 1;
	Vector3 kinematicInterpolation = (1 - currentDecimalIndex) * predictedValue[currentPredictionIndex].position +
									currentDecimalIndex * predictedValue[indexIncremented].position;
	
	float ballDistanceFromTargetPoint = (kinematicTarget - kinematicInterpolation).magnitude;
	// With the blend off this evaluates to 1, returning the raw path point.
	kinematicTargetIntFactor = (ballDistanceFromTargetPoint / ballTargetInitialDistance) * useInterpolationKinematicTarget + 
								(1 - useInterpolationKinematicTarget);
	return ((kinematicInterpolation * kinematicTargetIntFactor) + (1 - kinematicTargetIntFactor) * kinematicTarget);
}


/// <summary>
/// Casts from the previous position to the next over exactly their distance, so only obstacles
/// crossed this frame count.
/// </summary>
public bool DetectRaycastCollision(Vector3 previousPosition, Vector3 nextPosition, LayerMask layerMask, out RaycastHit hitinfo) {
	Vector3 deltaPos = nextPosition - previousPosition;
	float distanceToMove = deltaPos.magnitude;
	Vector3 dirToMove = deltaPos / distanceToMove;
	if(Physics.Raycast(previousPosition, dirToMove, out hitinfo, distanceToMove, layerMask.value)) {
		return true;
	}
	return false;
}

/// <summary>
/// Runs once per frame, taking the sample index from time accumulated before this frame's
/// increment. Example: 0.05 s accumulated with BallPrediction.deltaTime 0.02 gives prediction time
/// 2.5, index 2 and lerp weight 0.5.
/// </summary>
void MoveBallKinematic() {
	float predictionTime = kinematicIndexIncrement / BallPrediction.deltaTime;
	currentPredictionIndex = (int) predictionTime;
	// The lerp reads the next sample, so playback stops one sample before the end and hands over
	// to physics.
	if(currentPredictionIndex + 1 < predictionValuesLength) {
		// Same per-step state as FixedUpdate, taken from the predicted sample so the getters
		// report the predicted motion.
		isOnFloor = IsOnFloor(transform.position, floorY);
		isMovingOnFloor = IsMovingOnFloor(isOnFloor, predictedValue[currentPredictionIndex].velocity);
		conditionToRoll = CheckConditionToRoll(predictedValue[currentPredictionIndex].angularVel,
											   predictedValue[currentPredictionIndex].velocity.sqrMagnitude);
		ballVelocityNormalized = predictedValue[currentPredictionIndex].velocity.normalized;
		ballVelocityMagnitude = predictedValue[currentPredictionIndex].velocity.magnitude;
		ballAngularVelocityMagnitude = predictedValue[currentPredictionIndex].angularVel.magnitude;
		ballAngularVelocityNormalized = predictedValue[currentPredictionIndex].angularVel.normalized;
		rollingAxis = GetRollingAxis(ballVelocityNormalized, Vector3.up);
		ballHasSpin = ballAngularVelocityMagnitude > 0.5f ? 1f : 0f;
	
		///////// Kinematic system itself.
		float deltaTime = Time.timeScale < 1 ? Time.deltaTime : Time.smoothDeltaTime;
		kinematicIndexIncrement += deltaTime;
		currentDecimalIndex = (predictionTime - currentPredictionIndex);

		//Interpolate position towards target using Delta Time.
		Vector3 kinematicInterpolation = InterpolateKinematicPositionByTime();

		RaycastHit hit;
		// A hit between the current and next position interrupts normal playback.
		if(DetectRaycastCollision(transform.position, kinematicInterpolation, layerMask, out hit)) {
			//Change state.
			//set predicted next position to previous position => predictedValue[currentPredictionIndex].position.
			int previousIndex = currentPredictionIndex > 0 ? 
								currentPredictionIndex - 1 : 
								0;
			// The ball stops short of the hit by the smallest collider extent times (1 −
			// skinWidth).
			float shortestDistLength = Mathf.Min(Mathf.Min(collider.bounds.extents.x, collider.bounds.extents.y), collider.bounds.extents.z);
			float skinDist = shortestDistLength * (1f - skinWidth);
			//Displace position based on skin width.
			Vector3 collisionPoint = kinematicInterpolation - rigidbody.position;
			float distSqrMagnitude = collisionPoint.sqrMagnitude;
			float distMagnitude = Mathf.Sqrt(distSqrMagnitude);
			if(!hit.collider.isTrigger) {
				// Steps back from the hit point along the frame's movement direction by the skin
				// distance.
				Vector3 ballCollisionStopPos = hit.point - (collisionPoint / distMagnitude) * skinDist;
				rigidbody.position = ballCollisionStopPos;
				// Written into the previous entry because PassFromKinematicToPhysic reads index −
				// 1 (or 0 at the start), so physics starts from this corrected position.
				predictedValue[previousIndex].position = rigidbody.position;

				if(hit.collider.transform.GetComponent<Rigidbody>() != null &&
					hit.collider.transform.GetComponent<Rigidbody>().isKinematic == false) {
						// Pushes a hit dynamic body with an impulse equal to the ball's predicted
						// momentum.
						hit.collider.rigidbody.AddForceAtPosition(predictedValue[previousIndex].velocity * rigidbody.mass,
							hit.point, 
							ForceMode.Impulse);
				}

				// Combines this ball's bounciness with the hit material, using the hit material's
				// combine mode.
				float bounciness = CalculateBounciness(verticalBouncing, hit.collider.material.bounciness, hit.collider.material.bounceCombine);


				// Mirrors velocity about the hit normal and scales it by the combined bounciness.
				// Example: bounciness 0.5 and velocity (0, −4, 6) against an up normal give (0, 2,
				// 3).
				predictedValue[previousIndex].velocity = bounciness * 
														 Vector3.Reflect(predictedValue[previousIndex].velocity, 
						  			  									 hit.normal);
				
				float newVelocityX = 0;
				float newAngularVelocityZ = 0;
				// Only the angular result is used: spin becomes equal and opposite on X and Z,
				// with none about Y.
				ComputeVelOnCollision(predictedValue[previousIndex].velocity.z, -predictedValue[previousIndex].angularVel.x, 
									  predictedValue[previousIndex].velocity.y,
									  out newVelocityX, out newAngularVelocityZ);
				predictedValue[previousIndex].angularVel = new Vector3(newAngularVelocityZ, 0f, -newAngularVelocityZ);
				// Hands over immediately, reading the entries just rewritten.
				PassFromKinematicToPhysic();
			} else {
				// Trigger hits do not stop the ball: it is placed at the hit point, and the
				// current sample's position is moved onto that point because adding the negated
				// offset cancels it.
				transform.position = hit.point;
				//Detect ball post like growing speed.
				Vector3 ballTrueDirection = predictedValue[currentPredictionIndex].position - transform.position;
				float ballTrueDistance = ballTrueDirection.magnitude;
				Vector3 ballTrueDirNorm = ballTrueDirection / ballTrueDistance;
				predictedValue[currentPredictionIndex].position += -ballTrueDirNorm * ballTrueDistance;
				// Rotation per frame uses the fixed prediction step times timeScale rather than
				// frame time, after converting radians to degrees.
				transform.Rotate(predictedValue[currentPredictionIndex].angularVel * Mathf.Rad2Deg * BallPrediction.deltaTime *
								 Time.timeScale, Space.World);
			}
		} else {
			// No hit: move to the interpolated point and spin as above.
			transform.position = kinematicInterpolation;
			transform.Rotate(predictedValue[currentPredictionIndex].angularVel * Mathf.Rad2Deg * BallPrediction.deltaTime *
								 Time.timeScale, Space.World);
		}
		/////////
	} else {
		// Change state.
		PassFromKinematicToPhysic();
	}
}

/// <summary>
/// Matches the physic material combine modes, with Average handled by default. Example: 0.6 and 0.8
/// give 0.6 for Minimum, 0.8 for Maximum, 0.48 for Multiply and 0.7 for Average.
/// </summary>
public float CalculateBounciness(float bouncinessSource, float bouncinessTarget, PhysicMaterialCombine bounceCombine) {
	float bounciness = 0;
	switch (bounceCombine) {
	 	case PhysicMaterialCombine.Minimum:
		{
			bounciness = Mathf.Min(bouncinessTarget, bouncinessSource);
			break;
		}
		case PhysicMaterialCombine.Maximum:
		{
			bounciness = Mathf.Max(bouncinessTarget, bouncinessSource);
			break;
		}
		case PhysicMaterialCombine.Multiply:
		{
			bounciness = bouncinessTarget * bouncinessSource;
			break;
		}
		default:
		{
			bounciness = (bouncinessTarget + bouncinessSource) / 2f;
			break;
		}
	}
	return bounciness;
}

/// <summary>
/// Kinematic playback runs per rendered frame, not per physics step.
/// </summary>
void Update() {
 	if(ballFollowsPrediction) {
		MoveBallKinematic();
	}
}


void FixedUpdate() {
	// Skipped in kinematic mode, while elapsedTime below still advances as long as the component
	// is enabled.
	if(!rigidbody.isKinematic && !ballFollowsPrediction) {
		///////// Some constants.
		isOnFloor = IsOnFloor(transform.position, floorY);
		isMovingOnFloor = IsMovingOnFloor(isOnFloor, rigidbody.velocity);
		conditionToRoll = CheckConditionToRoll(rigidbody.angularVelocity,
											   rigidbody.velocity.sqrMagnitude);
		ballVelocityNormalized = rigidbody.velocity.normalized;
		ballVelocityMagnitude = rigidbody.velocity.magnitude;
		ballAngularVelocityMagnitude = rigidbody.angularVelocity.magnitude;
		ballAngularVelocityNormalized = rigidbody.angularVelocity.normalized;
		rollingAxis = GetRollingAxis(ballVelocityNormalized, Vector3.up);
		ballHasSpin = ballAngularVelocityMagnitude > 0.5f ? 1f : 0f;
		/////////
		
		//Slide & Roll equations start.
		float dynamicFrictionForceMagnitude = 0f;
		// Sliding and rolling terms exclude each other through conditionToRoll, and all four are
		// zero off the floor.
		Vector3 dynamicFrictionForce = ComputeSlidingFriction(ballVelocityNormalized, 
															  isMovingOnFloor, 
															  conditionToRoll, 
															  out dynamicFrictionForceMagnitude);

		Vector3 slidingTorque = ComputeSlidingTorque(rollingAxis, dynamicFrictionForceMagnitude);

		Vector3 forceAgainstRollingUxF = ComputeRollingForce(ballVelocityNormalized, 
														   	 conditionToRoll, 
															 isMovingOnFloor);

		Vector3 rollingTorque = ComputeRollingTorque(rollingAxis,
													 ballAngularVelocityMagnitude,
													 ballVelocityMagnitude,
													 conditionToRoll,
													 isMovingOnFloor);
		//Slide & Roll equations end.

		rigidbody.AddForce(dynamicFrictionForce);
		rigidbody.AddTorque(slidingTorque);
	
		rigidbody.AddForce(forceAgainstRollingUxF);
		rigidbody.AddTorque(rollingTorque);

		//Magnus equations start.
		Vector3 magnusEffectV = ComputeMagnusEffect(isOnFloor, 
													ballVelocityMagnitude, 
													ballVelocityNormalized, 
													ballAngularVelocityMagnitude, 
													ballAngularVelocityNormalized);
		//Magnus equations end.

		//Air drag equations start.
		Vector3 airDrag = ComputeAirDrag(ballVelocityNormalized, ballVelocityMagnitude, ballAngularVelocityMagnitude, ballHasSpin);
		//Air drag equations end.

		rigidbody.AddForce(airDrag, ForceMode.Force);
		rigidbody.AddForce(magnusEffectV);
		// The external force acts only in the air.
		rigidbody.AddForce(externalForce * (1f - isOnFloor));


		// Uses the speed read at the start of this step, after the forces have been queued.
		CheckConditionToStopBall(ballVelocityMagnitude);	
	

		// Saved for OnCollisionEnter, which needs the velocity from before the contact.
		lastVelocity = rigidbody.velocity;
		lastAngularVelocity = rigidbody.angularVelocity;
	}
	// Counts every fixed step while enabled, including kinematic mode.
	elapsedTime += Time.fixedDeltaTime;
}
/// <summary>
/// Horizontal velocity and spin after a floor contact, with coeffRestitutionXZ scaling the change
/// in contact-point slip. Example: adjust factor 1, Radius 0.11, coefficient 0.3, speed 10 and no
/// spin give 10 − 1.3·10/3.5 ≈ 6.29 and spin (10 − 6.29)/0.044 ≈ 84.4.
/// </summary>
public void ComputeVelOnCollision(float srcVel, float srcAngVel, float yVel, out float velocity, out float angularVel) {
	srcAngVel = srcAngVel * onCollisionSpinAdjFactor;
	velocity = srcVel - (1f + coeffRestitutionXZ) * (srcVel - (Radius * srcAngVel)) / 3.5f;
	angularVel = srcAngVel + (srcVel - velocity) / (0.4f * Radius);
	angularVel = angularVel / onCollisionSpinAdjFactor;
}

/// <summary>
/// Reuses one BallEvent instance for every notification, so each subscriber receives the same
/// object.
/// </summary>
private void EventBallInPhysics() {
	eventRes.AnimMask = PassKinematicToPhysics;
	eventRes.type = BallType.Physic;
	ballEventSupervisor.OnEvent(eventRes);
}

/// <summary>
/// Restores physics and copies the state from the sample before the current one, or from sample 0
/// when playback has not advanced; the clamp keeps the index inside the array length.
/// </summary>
void PassFromKinematicToPhysic() {
	ballFollowsPrediction = false;
	rigidbody.isKinematic = false;
	rigidbody.useGravity = true;
	collider.isTrigger = false;
	if(predictionValuesLength > 0 && currentPredictionIndex >= 0) {
		if(currentPredictionIndex == 0) {
			rigidbody.velocity = predictedValue[currentPredictionIndex].velocity;
			rigidbody.angularVelocity = predictedValue[currentPredictionIndex].angularVel;
			transform.position = predictedValue[currentPredictionIndex].position;
		} else {
			int indexToPass = currentPredictionIndex - 1;
			
			//To avoid out of bounds when read from BallEventSystem referencing this same array.
			indexToPass = Mathf.Clamp(indexToPass, 0, predictionValuesLength-1);
			
			rigidbody.velocity = predictedValue[indexToPass].velocity;
			rigidbody.angularVelocity = predictedValue[indexToPass].angularVel;
			transform.position = predictedValue[indexToPass].position;
		}
	}
	EventBallInPhysics();
}

/// <summary>
/// Handles floor contacts only: the first contact normal must be parallel to world up, and the ball
/// must have been falling at the last physics step.
/// </summary>
private void OnCollisionEnter(Collision Target) {
	bool isXFloorCollision = Vector3.Cross(Target.contacts[0].normal, Vector3.up).sqrMagnitude < MATH_CONSTANT.FLOAT_ZERO && lastVelocity.y < 0;
	if(isXFloorCollision) {
		float computedVelocityX = 0;
		float computedAngularVelocityZ = 0;
		// Each horizontal axis is solved separately with the spin component that rolls along it;
		// the Z-velocity result is written back to Z and the X result to X.
		ComputeVelOnCollision(lastVelocity.z, lastAngularVelocity.x, lastVelocity.y,
							  out computedVelocityX, out computedAngularVelocityZ);

		float computedVelocityZ = 0;
		float computedAngularVelocityX = 0;
		ComputeVelOnCollision(lastVelocity.x, -lastAngularVelocity.z, lastVelocity.y,
							  out computedVelocityZ, out computedAngularVelocityX);
		
		// Vertical rebound is the falling speed times verticalBouncing, dropped to 0 unless it
		// exceeds verticalBouncing itself. Example: bounciness 0.5 and a fall at −4 give 2, which
		// is kept; a fall at −0.8 gives 0.4, which is dropped.
		float computedVelocityY = - verticalBouncing * lastVelocity.y;

		computedVelocityY = computedVelocityY > verticalBouncing ? 
							computedVelocityY : 0;

		rigidbody.velocity =  computedVelocityZ * Vector3.right +
							  computedVelocityY * Vector3.up +
							  computedVelocityX * Vector3.forward;

		// Spin about Y is cleared on every floor bounce.
		rigidbody.angularVelocity = computedAngularVelocityZ * Vector3.right -
								    computedAngularVelocityX * Vector3.forward +
								    0f * Vector3.up;
	
		// lastVelocity is updated so a further contact before the next physics step sees the
		// post-bounce values.
		lastVelocity.y = computedVelocityY;
		lastVelocity.x = computedVelocityZ;
		lastVelocity.z = computedVelocityX;
		lastAngularVelocity.y = 0;
		lastAngularVelocity.x = computedAngularVelocityZ;
		lastAngularVelocity.z = -computedAngularVelocityX;
	}

}
}
