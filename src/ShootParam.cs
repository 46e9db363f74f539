/*
 * Carries one shot's settings and results between commands: schema load info, direction, force,
 * spin, the chosen power-up and foot, minigame difficulty and outcome, and the ball's start pose.
 * The external ball force is kept in a static field, so every instance shares one value through
 * BallExternalForces.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shoot parameter.
/// </summary>
public class ShootParam : BaseCommandParam
{
	[HideInInspector]
	public static Vector3 ballExternalForces;

    public SchemaBind.SchemaLoadInfo schemaLoadInfo;
    public List<GameObject> alwaysSkinned = new List<GameObject>();
    public int schemaType;
    public int schemaLogicType;
    public Vector3 direction;
    public Vector3 out_direction;
    public float force;
    public float out_force;
    public ShootPowerUp powerUpSelected;
    public FeetShoot footSelected;
    public Vector2 ball_spin;
    public Vector2 out_ball_spin;
    public Vector2 normalized_spin;
    public Vector3 ball_entrance_force;
    public float minigameDifficulty;
    public ShootStatus minigameCompleted;
    public InGameTrainingSetup trainingSetup;
    public Vector3 startBallPosition;
    public Quaternion startBallRotation;

		/// <summary>
		/// Create this shoot parameter.
		/// </summary>
        public static ShootParam Create()
        {
            return ScriptableObject.CreateInstance<ShootParam>();
        }

		/// <summary>
		/// Gets or sets the ball external forces.
		/// </summary>
		/// <value>The ball external forces.</value>
		public Vector3 BallExternalForces 
		{
			// Reads and writes the shared static field, so setting it on one instance changes what
			// all others return.
			get { return ballExternalForces; }
			set { ballExternalForces = value; }
		}
}
