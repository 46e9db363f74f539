/*
 * Sets the global shader float _GlobalHDRSaturation to 2 once, when the component starts.
 */
using UnityEngine;

public class CustomLightmapsDummy : MonoBehaviour
{
	private void Start ()
	{
		Shader.SetGlobalFloat ("_GlobalHDRSaturation", 2f);
	}
}
