using System.IO;
using System.IO.Compression;
using System.Text;
using ABM;
using UnityEngine;
using Xunit;

// Asset bundles: ABM downloads the languages bundle from the game's own address (inside the installed
// application, read by the WWW stand-in) and loads a dictionary from it; the bundle version cache check.
public class AssetBundlesTests
{
	[Fact]
	public void LanguagesBundleIsDownloadedAndADictionaryLoadedFromIt()
	{
		int id = AssetBundlesIds.Languages;
		string url = AssetBundlesInfo.GetAssetBundleFilePath(id);
		string file = url.Substring(url.IndexOf("file://") + 7).Replace("!/", "/");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		using (ZipArchive zip = ZipFile.Open(file + ".tmp", ZipArchiveMode.Create))
		using (StreamWriter w = new StreamWriter(zip.CreateEntry("English.txt").Open(), Encoding.UTF8))
			w.Write("{\"hello\":{\"message\":\"Hello\"}}");
		File.Move(file + ".tmp", file, true);

		TextAsset loaded = null;
		string error = null;
		LoadRequest request = AssetBundlesUtils.BuildLoadRequest(id, "English", typeof(TextAsset), url, AssetBundlesInfo.GetVersion(id),
			(b, name, asset) => loaded = asset as TextAsset, (b, name, e) => error = e);
		Assert.Equal(AssetBundlesManager.ABMError.NoError, AssetBundlesManager.Instance.Load(request));
		UnityEngine.StandIn.Host.RunUntil(() => loaded != null || error != null, 300);

		Assert.Null(error);
		Assert.Contains("Hello", loaded.text);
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
