using UnityEngine;

/// <summary>
/// Light bloom for mobile devices; HDRHandler sets its threshold, intensity and blur size from the
/// scene's brightness every frame.
/// </summary>
public class FastBloomMobile : MonoBehaviour
{
	public float threshhold = 0.25f;
	public float intensity = 0.75f;
	public float blurSize = 1.0f;
}
