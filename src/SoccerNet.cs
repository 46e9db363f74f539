/*
 * Drives a net shader's ripple after a ball hit. Start uploads neutral uniforms and disables the
 * component. StartImpulse re-enables it and calls ImpulseForFrame, which reads the ball's speed
 * and direction, scales them into a force, and fills the position, strength and direction
 * uniforms. While enabled, Update advances the wave phase as its speed decays, uploads all three
 * vectors through SetUniform, and switches the component off once the speed runs out.
 */
using UnityEngine;

public class SoccerNet : MonoBehaviour 
{

    #region Public params
    /// <summary>
    /// Shader property names that SetUniform writes the three vectors into.
    /// </summary>
    public const string	netParams	    = "netParams";
    public const string	waveParams	    = "waveParams";
	public const string	forceDirectionParams	= "forceDirection";
    #endregion

    #region Private params
    private float waveAnimationSpeedSetting = 40;
    private float waveCyclesSetting         = 1 ;
    /// <summary>
    /// Starting wave phase, copied into waveAnimation by every impulse.
    /// </summary>
    public float waveAnimationSetting;
    #endregion

    #region Runtime Variable
    private static Vector4 initializationWave       = new Vector4(1,1,1,1);
    private float maxMagnitude                      = 30;
    private float maxImpulseValue                   = 0.5f;

    private readonly Vector3 ZeroVec                = Vector3.zero;

    private float forceStrength                     = 5 ;
    private float waveAnimationSpeed                = 40;
    private float waveCycles                        = 1 ;
    private float waveAnimation;

    private Vector4 netUniform                      ;
    private Vector4 waveUniform                     ;
	private Vector4	forceDirectionUniform 			;
	
    private float smoothVelocity                    ;
    private Material netMaterial                    ;
    #endregion

    // Use this for initialization
    private void Start () 
    {
        // Uses renderer.material so the net gets its own material instance, and uniform changes
        // affect only this net.
        netMaterial = transform.renderer.material;
		SetUniform(Vector4.one, initializationWave, Vector4.one );
        enabled = false;
	}

    private void Awake()
    {
    }

    private void Impulse(float strength)
    {
        waveAnimation       = waveAnimationSetting;
        waveAnimationSpeed  = waveAnimationSpeedSetting;
        waveCycles          = waveCyclesSetting;
        forceStrength       = strength;
    }

    public void StartImpulse(Vector3 objectPos, Vector3 velocity)
    {
        waveAnimationSpeed	   = 0.0f;
	    forceDirectionUniform  = ZeroVec;
	    enabled				   = true;
		ImpulseForFrame(objectPos,velocity);
    }

    private void Reset()
    {
        waveAnimation       = 0.0f;
        waveAnimationSpeed  = 0.0f;
        waveCycles          = 0.0f;
        forceStrength       = 0.0f;
    }

    private void ImpulseForFrame(Vector3 objectPos, Vector3 velocity)
    {
        GameObject    ball                = MatchResourcesManager.Instance.GetObjectByID("Ball");
        float         ballMagnitude       = ball.GetComponent<BallForcesSystem>().GetVelocityMagnitude();
        Vector3       ballDirection       = ball.GetComponent<BallForcesSystem>().GetVelocityNormalized();
        
        // The ball's velocity is read first and the ball is handed back through ReleaseObject
        // before the values are used.
        MatchResourcesManager.Instance.ReleaseObject(ball);

        // Ball speed is clamped to 0..30 and scaled into 0..0.5. For example, speed 15 gives 0.5 *
        // 15 / 30 = 0.25, while 45 gives the full 0.5.
        float       invForce        = maxImpulseValue * ( Mathf.Clamp(ballMagnitude,0.0f, maxMagnitude) / maxMagnitude );
        Impulse(invForce);
		
		Vector3 ForceDir = ballDirection;
		forceDirectionUniform.x = ForceDir.x;
		forceDirectionUniform.y = ForceDir.y;
		forceDirectionUniform.z = ForceDir.z;
		forceDirectionUniform.w = 1;

        netUniform.x        = objectPos.x;
        netUniform.y        = objectPos.y;
        netUniform.z        = objectPos.z;
        // w carries the impulse strength alongside the hit position in xyz.
        netUniform.w        = forceStrength;
    }

    // Update is called once per frame
    void Update () 
    {
        // The phase moves by 0.32 × speed per second while the speed drops by 15 per second. A
        // fresh impulse at 40 therefore lasts about 2.7 seconds.
        waveAnimation       += 0.32f * waveAnimationSpeed * Time.deltaTime;
        waveAnimationSpeed  -= 60.0f * Time.deltaTime * 0.25f;

        waveUniform.x       = waveAnimation;
        waveUniform.y       = waveCycles;
        waveUniform.z       = 0.05f + smoothVelocity;
        waveUniform.w       = -0.00125f;

        SetUniform(netUniform,waveUniform,forceDirectionUniform);

        // Once the speed reaches zero or below, Update stops running until the next StartImpulse.
        enabled = (waveAnimationSpeed > 0);
    }
    #region Public function
    public void SetUniform(Vector4 net, Vector4 wave, Vector4 forceDirection)
    {
        netMaterial.SetVector(netParams, net);
		netMaterial.SetVector(waveParams, wave);
		netMaterial.SetVector(forceDirectionParams, forceDirection);
    }

    /// <summary>
    /// Returns the cached vectors computed in this script, not values read back from the material.
    /// </summary>
    public void GetUniform(out Vector4 net, out Vector4 wave, out Vector4 forceDirection)
    {
        net                     = netUniform;
        wave                    = waveUniform;
        forceDirection          = forceDirectionUniform;
    }
    #endregion
}
