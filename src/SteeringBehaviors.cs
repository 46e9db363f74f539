using UnityEngine;

public class SteeringBehaviors : MonoBehaviour {
	//-------------------------------------------------------------------
	//------------------------Data members and properties----------------
	//-------------------------------------------------------------------
	/// <summary>
	/// The default speed for this steering..
	/// </summary>
	[SerializeField]
	private float maxSpeed;

	[SerializeField]
	private float currentSpeed;
	
	[SerializeField]
	private AnimationCurve velocityCurve;

	private float steeringTime;

	[SerializeField]
	private float delay;
	
	[SerializeField]
	private float sqrSlowingRadius = 0.1f;

	/// <summary>
	/// The cache is created by CalculateSpaceDisplace when none is assigned.
	/// </summary>
	[SerializeField]
	private AccelerationCurveCache velocityCurveCache;

	/// <summary>
	/// Must run before GetIntegratedSpeed so the cache holds the integrated curve. It uses the
	/// config maximum speed, not this component's maxSpeed.
	/// </summary>
	public void CalculateSpaceDisplace() {
		if (velocityCurveCache == null)
			velocityCurveCache = ScriptableObject.CreateInstance<AccelerationCurveCache>();
		velocityCurveCache.maxSpeed = AI.PlayerStatistics.conf.MaxSpeed;
		velocityCurveCache.acceleration = velocityCurve;
		velocityCurveCache.IntegrateSpeed();
	}

	public float GetIntegratedSpeed(float iTime) {
		// Converts time after the delay into a fixed-step index, clamped at 0. Example: time 0.5,
		// delay 0.1 and step 0.02 give index 20.
		return velocityCurveCache[(int)Mathf.Clamp((iTime - delay) / Time.fixedDeltaTime,0f,float.MaxValue)];
	}

	#region CONSTRUCTORS
	
	public float Delay {
		set {
			delay = value;
		}	
	}
	
	/// <summary>
	/// Sets the speed.
	/// </summary>
	/// <value>The speed.</value>
	public float Speed {
		get { return maxSpeed; }
		// Speed is kept within 4 to 14.
		set { maxSpeed = Mathf.Clamp(value,4f,14f); }
	}
	/// <summary>
	/// Sets the acceleration curve.
	/// </summary>
	/// <value>The acceleration curve.</value>
	public AnimationCurve AccelerationCurve {		set { velocityCurve = value; } } 
	/// <summary>
	/// Gets the sqr slowing radius.
	/// </summary>
	/// <value>The sqr slowing radius.</value>
	public float SqrSlowingRadius {
		get { return sqrSlowingRadius; }
	}
	
	/// <summary>
	/// Gets the current steering time.
	/// </summary>
	/// <value>The current steering time.</value>
	public float CurrentSteeringTime {
		get { return steeringTime; }
	}
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake() {
		this.steeringTime = 0f;
		// Starts disabled, so FixedUpdate does not advance the time until Starting is called.
		this.enabled = false;
		currentSpeed = maxSpeed;
	}
	#endregion
	
	/// <summary>
	/// Gets the velocity of the accelletion curve given a time to use evaluating.
	/// </summary>
	/// <returns>The current speed.</returns>
	/// <param name="iTime">I time.</param>
	public float GetCurrentSpeed(float iTime) {
		// The curve is evaluated as a factor of maxSpeed.
		return maxSpeed*velocityCurve.Evaluate(iTime);
	}
	/// <summary>
	/// Stop the instance, in other words I disable the instance and reset the variable currentSpeed to the initial value of speed.
	/// </summary>
	public void Stop() {
		
		steeringTime = 0;
		this.enabled = false;
		// Resets the time and disables the component, so steering time stops advancing.
		currentSpeed = maxSpeed;
	}
	/// <summary>
	/// Start the instance.
	/// </summary>
	public void Starting() {
		Starting(0f);
	}
	/// <summary>
	/// Starting the instance into a specific simulation time time.
	/// </summary>
	public void Starting(float time) {
		steeringTime = time;
		this.enabled = true;
		currentSpeed = maxSpeed;
	}
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy() {
	}
	/// <summary>
	/// Pursuit possision.
	/// </summary>
	/// <param name="targetPosition">Target position.</param>
	/// <param name="targetVelocity">Target velocity.</param>
	public bool Pursuit(Vector3 targetPosition,Vector3 targetVelocity) {

		Vector3 futurePosition = this.CalculateFuturePosition(targetPosition,targetVelocity);
		
		return this.Arrive(futurePosition);
	}
	/// <summary>
	/// Evade AI.
	/// </summary>
	/// <param name="targetPosition">Target position.</param>
	/// <param name="targetVelocity">Target velocity.</param>
	public void Evade(Vector3 targetPosition,Vector3 targetVelocity) {
		
		Vector3 futurePosition = this.CalculateFuturePosition(targetPosition,targetVelocity);
		
		this.Flee(futurePosition);
	}
	/// <summary>
	/// Arrive specified targetPosition.
	/// </summary>
	/// <param name="targetPosition">Target position.</param>
	public bool Arrive(Vector3 targetPosition) {
		
		FixTargetPosition(ref targetPosition);
		
		float SqrDistanceToTarget = (this.transform.position - targetPosition).sqrMagnitude; 
		
		// Speed snaps to zero inside the slowing radius, with no gradual slowdown. The radius is
		// compared with a squared distance.
		currentSpeed = maxSpeed*(SqrDistanceToTarget < sqrSlowingRadius ? 0f : 1f);
		
		this.Seek(targetPosition);
		
		// Returns true once the player is inside the radius.
		return currentSpeed < 0.1f;
	}
	/// <summary>
	/// Arrives the synchronize.
	/// </summary>
	/// <returns><c>true</c>, if synchronize was arrived, <c>false</c> otherwise.</returns>
	/// <param name="targetPosition">Target position.</param>
	/// <param name="targetInitPosition">Target init position.</param>
	/// <param name="targetVelocity">Target velocity.</param>
	private bool ArriveSync(Vector3 targetPosition, Vector3 targetInitPosition, float targetVelocity) {
		
		FixTargetPosition(ref targetPosition);
		
		currentSpeed = targetVelocity < 3 ? maxSpeed :  targetVelocity * (targetPosition - this.transform.position).magnitude / (targetPosition - targetInitPosition).magnitude;
		
		var distance = (this.transform.position - targetPosition).magnitude;
		
		// Here the plain distance is compared with the squared radius value, unlike in Arrive.
		currentSpeed *=  distance < sqrSlowingRadius ? 0f : 1f; 
		
		this.Seek(targetPosition);
		
		return currentSpeed == 0f;
	}
	/// <summary>
	/// Seek the specified targetPosition.
	/// </summary>
	/// <param name="targetPosition">Target position.</param>
	public void Seek(Vector3 targetPosition) {
		
		FixTargetPosition(ref targetPosition);
	}

	/// <summary>
	/// Flee the specified targetPosition.
	/// </summary>
	/// <param name="targetPosition">Target position.</param>
	private void Flee(Vector3 targetPosition) {
		
		FixTargetPosition(ref targetPosition);
		
		CalculateSteering((this.transform.position - targetPosition).normalized);
	}
	/// <summary>
	/// Fixs the target position in the way the distances are calculated by logic in XZ axis.
	/// </summary>
	/// <param name="targetPosition">Target position.</param>
	private void FixTargetPosition(ref Vector3 targetPosition) {
		
		// Matching the target's height to the player's keeps distances on the XZ plane only.
		targetPosition.y = this.transform.position.y;
	}
	/// <summary>
	/// Calculates the steering.
	/// </summary>
	/// <param name="desiredDirection">Desired direction.</param>
	private void CalculateSteering(Vector3 desiredDirection) {
	}
	/// <summary>
	/// Calculates the future position.
	/// </summary>
	/// <returns>The future position.</returns>
	/// <param name="targetPosition">Target position.</param>
	/// <param name="targetVelocity">Target velocity.</param>
	public Vector3 CalculateFuturePosition(Vector3 targetPosition,Vector3 targetVelocity){
		
		FixTargetPosition(ref targetPosition);
		
		Vector3 toEvader = targetPosition - transform.position;			
		
		float  lookAheadTime = 
			Mathf.Clamp(toEvader.magnitude / maxSpeed,0f,Time.deltaTime);;
		
		return targetPosition + targetVelocity*lookAheadTime; 
	}

	public Vector3 CalculateFutureIntersectPosition(Vector3 targetPosition, Vector3 targetVelocity) { 

		Vector3 ATargetVelocityDirectionNormalized = targetVelocity;
		// The direction is flattened to XZ; a purely vertical velocity gives a zero vector.
		ATargetVelocityDirectionNormalized.y = 0f;
		ATargetVelocityDirectionNormalized.Normalize();


		Vector3 ATargetRightVector = Vector3.Cross(Vector3.up,ATargetVelocityDirectionNormalized); 

		Vector3 APos = this.transform.position;
		APos.y = 0f;

		Vector3 ATargetPos = targetPosition;
		ATargetPos.y = 0f;

		//this is other player
		Vector3 BPos = targetPosition;

		Vector3 B2Pos = targetPosition + ATargetVelocityDirectionNormalized;

		// Line through the target along its velocity, as z = slope*x + constant. The slope is
		// infinite when the velocity runs along the z axis.
		float BConstant = (B2Pos.z-BPos.z)/(B2Pos.x-BPos.x)*-BPos.x + BPos.z;// y 
    	float BSlope = (B2Pos.z-BPos.z)/(B2Pos.x-BPos.x);

    	//my position
    	Vector3 APos2 = this.transform.position; 

    	Vector3 APos3 = this.transform.position + ATargetRightVector; 

    	// Line through the player perpendicular to the target's path.
    	float AConstant = (APos3.z-APos2.z)/(APos3.x-APos2.x)*-APos2.x + APos2.z;// y 
    	float ASlope = (APos3.z-APos2.z)/(APos3.x-APos2.x);

    	// Solves where the two lines meet. Parallel slopes divide by zero.
    	float x = (AConstant - BConstant)/(BSlope - ASlope);

    	float z = BSlope * (AConstant  - BConstant)/(BSlope - ASlope) + BConstant;

		return new Vector3(x,0f,z);
	}

	void FixedUpdate() {
		// Advances only while the component is enabled, between Starting and Stop.
		steeringTime += Time.fixedDeltaTime;
	}
}
