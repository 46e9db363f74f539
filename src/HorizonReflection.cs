/*
 * Each frame, this passes the main camera's blurred render texture to this object's material as
 * _Reflection. It also passes a ground-level point ahead of the camera as _Horizon.
 */
using UnityEngine;

public class HorizonReflection : MonoBehaviour
{
	public float horizonFarPlaneRatio = .5f;
	
	private PostEffect postEffect;
	private Camera reflectionCam;
	private Vector3 horizon = Vector3.zero;
	
	private void Start ()
	{
		postEffect = Camera.main.gameObject.GetComponent< PostEffect >();
		reflectionCam = Camera.main;
	}
	
	private void Update ()
	{
		transform.renderer.material.SetTexture ("_Reflection", postEffect.blurredRenderTexture);
		
		horizon = reflectionCam.transform.position + reflectionCam.transform.forward * reflectionCam.farClipPlane * horizonFarPlaneRatio;
		// Example: a camera at (0,5,0) facing +z with far plane 100 and ratio .5 gives (0,5,50),
		// which flattens to (0,0,50).
		horizon.y = 0;
		transform.renderer.material.SetVector ("_Horizon", horizon);
	}
}
