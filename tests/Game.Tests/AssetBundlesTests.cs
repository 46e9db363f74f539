using ABM;
using UnityEngine;
using Xunit;

// Asset bundles: ABM downloads the shipped languages bundle from the game's own address (inside the installed
// application, assets/Android/, read by the WWW stand-in) and loads the English labels from it; the bundle version check.
public class AssetBundlesTests
{
	[Fact]
	public void LanguagesBundleIsDownloadedAndADictionaryLoadedFromIt()
	{
		// A new start of the manager: another test's Host.Reset ends the scheduler that a manager made before it runs on.
		UnityEngine.StandIn.Host.Reset();
		typeof(AssetBundlesManager).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		int id = AssetBundlesIds.Languages;
		string url = AssetBundlesInfo.GetAssetBundleFilePath(id);
		TextAsset loaded = null;
		string error = null;
		LoadRequest request = AssetBundlesUtils.BuildLoadRequest(id, "English", typeof(TextAsset), url, AssetBundlesInfo.GetVersion(id),
			(b, name, asset) => loaded = asset as TextAsset, (b, name, e) => error = e);
		Assert.Equal(AssetBundlesManager.ABMError.NoError, AssetBundlesManager.Instance.Load(request));
		UnityEngine.StandIn.Host.RunUntil(() => loaded != null || error != null, 300);

		Assert.Null(error);
		Assert.Contains("OkMessage", loaded.text);
		Assert.True(AssetBundlesManager.Instance.IsAssetBundleCached(id));
	}

	[Fact]
	public void BundleVersionCacheIsUpdatedOnlyOnceTheVersionIsStored()
	{
		PlayerPrefs.DeleteKey("PPREF_BUNDLE_VERSION");
		Assert.Equal(BundleVersion.CacheStatus.CacheNotUpdated, BundleVersion.Cache.Check());
		Assert.Equal(BundleVersion.CacheStatus.CacheUpdated, BundleVersion.Cache.Update());
		Assert.Equal(BundleVersion.CacheStatus.CacheUpdated, BundleVersion.Cache.Check());
	}
}
