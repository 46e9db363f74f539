/*
 * Holds the data an intercept quick-time command works with: the scene objects involved, tuning
 * radii and durations with default values, a status, and vectors and pass durations for a ball
 * trajectory. It is a ScriptableObject, so instances come from ScriptableObject.CreateInstance in
 * Create rather than from a constructor.
 */
using UnityEngine;


/// <summary>
/// Intercept QTE parameter.
/// </summary>
public class InterceptQTEParam : BaseCommandParam 
{
	//params
	public string runAnimationName; 
	public GameObject player;
	public GameObject ball;
	public GameObject opponentWithBall;
	public GameObject opponentReceiver;

	/// <summary>
	/// These defaults apply to new instances, and values set on an asset or by callers replace
	/// them.
	/// </summary>
	public float displacePlayer = 5.0f;
	public float tackleRadius = 5.0f;
	public float shootRadius = 1.0f;
	public float receiverRadius = 10.5f;
	public float runDuration = 1.125f;
	public float tackleDuration = 1.742f;
	public float shootDuration = 1.125f;

	public InterceptQTEStatus status;

    /// <summary>
    /// These have no defaults, so they stay zero until something assigns them.
    /// </summary>
    public Vector3 originalPelvisPos;
    public Vector3 animationDisplace;
    public Vector3 out_direction; 
    public Vector3 out_ball_spin;
    public Vector3 trajectoryPerpendicular;
    public Vector3 trajectoryCenter;
    public Vector3 realTrajectoryCenter;
    public float passDuration;
    public float realPassDuration;

		/// <summary>
		/// Creates the new parameter for this command.
		/// </summary>
        public static InterceptQTEParam Create()
        {
            return ScriptableObject.CreateInstance<InterceptQTEParam>();
        }
}
