using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Language and labels. The game has no language choice of its own: the boot's language step (LanguagePrecache,
// then LanguageLabelManager.Load) takes the device language's labels from the languages bundle, English when
// the device language has none, and the localized labels show them.
public class LanguageTests : IDisposable
{
	// A new start: the loaders (whose schedulers Host.Reset ends) and the labels (loaded once a run) are dropped.
	static void NewStart(SystemLanguage language)
	{
		Host.Reset();
		Host.SystemLanguage = language;
		foreach (var (type, field) in new[] { (typeof(RL.ResourceLoader), "instance"), (typeof(ABM.AssetBundlesManager), "instance"), (typeof(LanguageLabelManager), "mLabelLanguagEntry") })
			type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	public void Dispose()
	{
		NewStart(SystemLanguage.English);
	}

	// The boot's language step as AppInitializer runs it, on a device set to the given language.
	static void BootLanguage(SystemLanguage language)
	{
		NewStart(language);
		bool done = false;
		new LanguagePrecache().Precache(() => done = true);
		Assert.True(Host.RunUntil(() => done, 300));
		LanguageLabelManager.Instance().Load();
	}

	// A localized label as a page's prefab holds it: key and editor text set before it wakes.
	static string Label(string key, string editorText)
	{
		GameObject go = new GameObject("label");
		go.SetActive(false);
		UILabelLocalized label = go.AddComponent<UILabelLocalized>();
		label.dictionaryKey = key;
		label.text = editorText;
		go.SetActive(true);
		return label.text;
	}

	[Fact]
	public void LabelsShowTheDeviceLanguageAndAMissingKeyShowsItself()
	{
		BootLanguage(SystemLanguage.Italian);
		Assert.Equal("Va bene", Label("OkMessage", "OK"));
		Assert.Equal("NoSuchKey", Label("NoSuchKey", "text"));

		// A device language changed while running takes effect at the next start.
		Host.SystemLanguage = SystemLanguage.English;
		LanguageLabelManager.Instance().Load();
		Assert.Equal("Va bene", Label("OkMessage", "OK"));
		BootLanguage(SystemLanguage.English);
		Assert.Equal("OK", Label("OkMessage", "x"));
	}

	[Fact]
	public void DeviceLanguageWithoutLabelsFallsBackToEnglish()
	{
		BootLanguage(SystemLanguage.Afrikaans);
		Assert.Equal("OK", LanguageLabelManager.Instance().GetText("OkMessage"));
	}

	// Tags in a label (the list in Resources/LanguageTags/TagsList) are replaced by their values, coloured.
	[Fact]
	public void TagsInALabelAreReplacedByTheirValues()
	{
		Assert.Matches(@"^\[00FF00\]\d+\[FFFFFF\] kicks$", LanguageTagManager.Instance().GetText("<TRAINING_KICKS> kicks"));
	}
}
