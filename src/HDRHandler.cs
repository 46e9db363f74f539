/*
 * Each frame, turns the angle between the light direction and the view direction into global
 * shader values and bloom settings, so brightness and bloom change as the camera turns toward or
 * away from the light.
 */
using UnityEngine;

public class HDRHandler : MonoBehaviour {
	public Transform directionalLight;
	public Transform eye;
	
	public float sceneBase = 1.5f;
	public float sceneExcursion = 1f;
	
	public float skyBase = 2f;
	public float skyExcursion = .25f;

    public FastBloomMobile fastBloom;

    public float bloomThreshholdBase = .5f;
    public float bloomThreshholdExcursion = .5f;
    public float bloomIntensityBase = .5f;
    public float bloomIntensityExcursion = 1f;

    public float bloomSize = 5.5f;

    float smoothDot;
	float smoothSky;
	        
	void Start () {
		
	}

    void Update()
    {
        // The dot product lies in [-1, 1], so with the defaults the value runs from 0.5 to 2.5 and
        // reaches 2.5 when the eye faces the same way the light travels.
        float target = sceneBase + Vector3.Dot(directionalLight.forward, eye.forward) * sceneExcursion;
        // With a factor of 1 the value equals the target every frame.
        smoothDot += (target - smoothDot) * 1f;

        Shader.SetGlobalFloat("_GlobalHDRSaturation", smoothDot);
        Shader.SetGlobalFloat("_GlobalHDRHalfSaturation", smoothDot * .5f);

        // This uses the reversed eye direction, so with the defaults the sky value runs from 1.75
        // to 2.25 and moves opposite to the scene value.
        target = skyBase + Vector3.Dot(directionalLight.forward, -eye.forward) * skyExcursion;
        smoothSky += (target - smoothSky) * 1f;

        Shader.SetGlobalFloat("_GlobalHDRInverseSaturation", smoothSky * .5f);

        if (fastBloom != null)
        {
            // The defaults give a threshold from 0 to 1 and an intensity from 0.5 to 1.5; for
            // example, a dot of 0 gives a threshold of 0.5 and an intensity of 1.0.
            var threshhold = Vector3.Dot(directionalLight.forward, eye.forward) * bloomThreshholdExcursion + bloomThreshholdBase;
            fastBloom.threshhold = threshhold;
            fastBloom.intensity = bloomIntensityBase + threshhold * bloomIntensityExcursion;
            fastBloom.blurSize = bloomSize;
        }
    }
}
