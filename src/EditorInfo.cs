/// <summary>
/// Offers the same query methods as AndroidInfo but answers from fixed static flags rather than
/// device readings. Every switch is on except the Adreno 205 check, which stays false, and
/// LowPerformance is the negation of highPerformance.
/// </summary>
public static class EditorInfo
{
	/// <summary>
	/// Stays at its default false, since nothing in this class assigns it.
	/// </summary>
	private static bool isAdreno205;
	private static bool highTextureSwitcherOnStart = true;
	private static bool highPerformance = true;
	private static bool postEffects = true;
	private static bool particleEffects = true;
	private static bool shadowEffects = true;
	private static bool biAmbientShaderEffects = true;
	private static bool haveCamera = true;
	
	public static bool HighTextureSwitcherOnStart ()
	{
		return highTextureSwitcherOnStart;
	}
	
	public static bool HighPerformance ()
	{
		return highPerformance;
	}
	
	public static bool LowPerformance ()
	{
		return !highPerformance;
	}
	
	public static bool PostEffects ()
	{
		return postEffects;
	}
	
	public static bool ParticleEffects ()
	{
		return particleEffects;
	}
	
	public static bool ShadowEffects ()
	{
		return shadowEffects;
	}
	
	public static bool BiAmbientShaderEffects ()
	{
		return biAmbientShaderEffects;
	}
	
	public static bool HaveCamera ()
	{
		return haveCamera;
	}

	public static bool GraphicsIsAdreno205 ()
	{
		return isAdreno205;
	}
}
