/*
 * Asset holding two groups of materials and two shader pairs, switching every material in both
 * groups to the shadow or no-shadow shader of its pair. AppInitializer loads it from Resources on
 * iOS and calls SwitchShaderNoShadow.
 */
using UnityEngine;

[System.Serializable]
public class ShaderSwitcher : ScriptableObject 
{
	[SerializeField] private Material[] materialWithUberLookUpShader = null;
	[SerializeField] private Material[] materialWithUnlitShader = null;
	[SerializeField] private Shader uberLookUpShadow = null;
	[SerializeField] private Shader uberLookUp = null;
	[SerializeField] private Shader unlitShadow = null;
	[SerializeField] private Shader unlit = null;

	/// <summary>
	/// Calls compile away outside the editor; each material's shader name is compared with both
	/// shaders of its pair and logged, and once a mismatch sets isClean false the &amp;&amp; skips
	/// later comparisons while logging goes on.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	public void Init()
	{
		bool isClean = true;

		for(int index = 0; index < materialWithUberLookUpShader.Length; index++)
		{
			isClean = isClean && (materialWithUberLookUpShader[index].shader.name == uberLookUpShadow.name || materialWithUberLookUpShader[index].shader.name == uberLookUp.name);
			Debug.Log("Name: " + materialWithUberLookUpShader[index].shader.name);
		}

		for(int index = 0; index < materialWithUnlitShader.Length; index++)
		{
			isClean = isClean && (materialWithUnlitShader[index].shader.name == unlitShadow.name || materialWithUnlitShader[index].shader.name == unlit.name);
			Debug.Log("Name: " + materialWithUnlitShader[index].shader.name);
		}
	}

	/// <summary>
	/// Assigns the shader on the Material objects themselves, so every renderer using those
	/// materials changes at once.
	/// </summary>
	public void SwitchShaderShadow()
	{
		for(int index = 0; index < materialWithUberLookUpShader.Length; index++)
		{
			materialWithUberLookUpShader[index].shader = uberLookUpShadow;
		}
		for(int index = 0; index < materialWithUnlitShader.Length; index++)
		{
			materialWithUnlitShader[index].shader = unlitShadow;
		}
	}

	public void SwitchShaderNoShadow()
	{
		for(int index = 0; index < materialWithUberLookUpShader.Length; index++)
		{
			materialWithUberLookUpShader[index].shader = uberLookUp;
		}
		for(int index = 0; index < materialWithUnlitShader.Length; index++)
		{
			materialWithUnlitShader[index].shader = unlit;
		}
	}
}
