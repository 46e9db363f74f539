/*
 * Holds the scene-wide state that MeshShading and PolygonalShadow read while rendering, and
 * toggles global shader keywords.
 */
using UnityEngine;

public class ShadingCenter
{
	#region SINGLETON
	public const string ShadowOpacitynUniform = "shadowOpacity";
	public const string DofDeclination = "DOF";
	public const string FogDeclination = "Fog";

	public Transform currentCamera = null;
	public Transform mainLight = null;
	public float shadowPlaneY = 0.01f;

	float shadowOpacity = 0.5f;

	public float ShadowOpacity
	{
		get { return shadowOpacity; }
		set { shadowOpacity = value; }
	}
	
	private static ShadingCenter instance;

	public static ShadingCenter Instance {
		get {
			return instance;
		}
	}

	/// <summary>
	/// The only instance is created here, so Instance is never null, and the private constructor
	/// keeps any other code from creating more.
	/// </summary>
	static ShadingCenter(){
		instance = new ShadingCenter();
	}

	private ShadingCenter(){
		
	}

    public void RemoveEffects(string declination)
    {
        // Example: RemoveEffects(FogDeclination) enables "Fog_OFF" and disables "Fog_ON";
        // AddEffects does the reverse.
        Shader.EnableKeyword(declination + "_OFF");
        Shader.DisableKeyword(declination + "_ON");
    }

	public void AddEffects(string declination)
	{
		Shader.DisableKeyword(declination + "_OFF");
        Shader.EnableKeyword(declination + "_ON");
	}

	#endregion
}
