/*
 * Reads Unity's system memory size and graphics device name once, in the static constructor, and
 * answers every quality query from those cached values. Most switches reduce to whether memory
 * exceeds TargetMem. PostEffects is always off and HaveCamera always on, and the high-texture
 * switch is also refused for one named graphics device.
 */
using System;

public static class AndroidInfo
{
	private const int TargetMem = 512;

	static int systemMemorySyze;
	static string graphicsDeviceName;
	
	static AndroidInfo ()
	{
		systemMemorySyze = -1;
		graphicsDeviceName = string.Empty;
		systemMemorySyze = UnityEngine.SystemInfo.systemMemorySize;
		graphicsDeviceName = UnityEngine.SystemInfo.graphicsDeviceName;
	}
	
	private static bool TargetMemSatified ()
	{
		// The test is strictly greater, so a device reporting exactly TargetMem counts as not
		// satisfied.
		if (systemMemorySyze > TargetMem) {
			return true;
		}
		return false;
	}
	
	public static bool HighTextureSwitcherOnStart ()
	{
		if (graphicsDeviceName.Trim () == "VideoCore IV HW") {
			return false;
		}
		return TargetMemSatified ();
	}
	
	public static bool HighPerformance ()
	{
		return TargetMemSatified ();
	}
	
	public static bool LowPerformance ()
	{
		return !TargetMemSatified ();
	}
	
	public static bool PostEffects ()
	{
		return false;
	}
	
	public static bool ParticleEffects ()
	{
		return TargetMemSatified ();
	}
	
	public static bool ShadowEffects ()
	{
		return TargetMemSatified ();
	}
	
	public static bool BiAmbientShaderEffects ()
	{
		return TargetMemSatified ();
	}
	
	public static bool LowQuality ()
	{
		return !TargetMemSatified ();
	}
	
	public static bool HaveCamera ()
	{
		return true;
	}
	
	public static bool GraphicsIsAdreno205 ()
	{
		bool adreno = false, _205 = false;
		// Matching is on whole space-separated words, lowercased, with each flag latching once
		// set. So "Adreno" and "205" match in any order, but "Adreno205" as one word does not.
		string[] words = graphicsDeviceName.Split (' ');
		for (int i = 0; i < words.Length; i++) {
			if (!adreno) {
				adreno = words [i].ToLower ().Trim () == "adreno" ? true : false;
			}
			if (!_205) {
				_205 = words [i].ToLower ().Trim () == "205" ? true : false;
			}
		}

		return adreno && _205;
	}
}
