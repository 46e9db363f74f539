// Stand-in for NGUI: Localization, the UI library's current language and the languages it knows (none loaded here).
public static class Localization
{
	static string mLanguage = "English";

	// Null while no language list is loaded.
	public static string[] knownLanguages;

	public static string language
	{
		get { return mLanguage; }
		set { mLanguage = value; }
	}
}
