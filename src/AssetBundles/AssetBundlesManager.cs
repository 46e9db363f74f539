/*
 * Static entry point for bundle work. On first use it creates one GameObject carrying an
 * AssetBundlesAsyncLoader and sends all coroutine-based calls through it, while
 * AssetBundlesResource keeps the record of which bundles are downloaded. Download answers at once
 * from the loaded set or queues the bundle. The Load and LoadAll overloads either take an
 * AssetBundle directly or turn a filename plus version into the same url key that Download stored.
 * Synchronous loads return null when the bundle or asset is missing, and the asynchronous ones
 * report the same case by calling the callback with null straight away.
 */
using UnityEngine;
using System;
using System.IO;

namespace AssetBundles
{
    /// <summary>
    /// The main controller of asset bundles.
    /// NOTE: This component is an executer of all Download and Load operations. Do not put any extra code onto this component as this is a singleton.
    /// </summary>
    public static class AssetBundlesManager
    {
        private static AssetBundlesAsyncLoader resourceRef;

        /// <summary>
        /// Runs on first use of the class, so the loader object is created in whichever scene is
        /// active then; the loader's Awake keeps it through later scene loads.
        /// </summary>
        static AssetBundlesManager()
        {
            GameObject bundleReferenceGameObject = new GameObject("AssetBundleResourceReference");
            resourceRef = bundleReferenceGameObject.AddComponent(typeof(AssetBundlesAsyncLoader)) as AssetBundlesAsyncLoader;
        }

        /// <summary>
        /// Drops the first and last segments of a '/'-separated path and joins the rest, e.g.
        /// "Assets/Bundles/Chars/hero.prefab" gives "Bundles/Chars". Empty segments are removed
        /// first, so "/a/b/c" gives "b". A path with fewer than three segments gives an empty
        /// string.
        /// </summary>
        public static string SimulationPath(string path) {
            string[] split = path.Split(new char[] { Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);

            if (split.Length < 3)
                return string.Empty;

            string[] substrings = new string[split.Length - 2];
            for (int i = 1; i < split.Length - 1; i++)
                substrings[i - 1] = split[i];

            return string.Join(Path.AltDirectorySeparatorChar.ToString(), substrings);
        }

        /// <summary>
        /// Method which invokes the download procedure for the desired bundle asynchronously.
        /// </summary>
        /// <param name="url">URL.</param>
        /// <param name="version">Version.</param>
        /// <param name="downloadProgressCallback">Download progress callback.</param>
        /// <param name="downloadErrorCallback">Download error callback.</param>
        /// <param name="onComplete">Completion callback.</param>
        public static void Download(string url, int version, int package, Action<string, float> downloadProgressCallback, Action<string, string, int, int> downloadErrorCallback, Action<AssetBundle> onComplete)
        {
            // A bundle that is already loaded completes synchronously, before Download returns.
            if (AssetBundlesResource.BundleIsDownloaded(url, version))
            {
                onComplete(AssetBundlesResource.GetBundle(url, version));
            }
            else
            {
                // If the same url and version is already queued, the pending list keeps the first
                // request's callbacks and does not store this call's callbacks.
                resourceRef.Download(url, version, package, downloadProgressCallback, downloadErrorCallback, onComplete);
            }
        }

        public static UnityEngine.Object Load(AssetBundle assetBundle, string name)
        {
            // The Contains check makes an absent name return null.
            if (assetBundle.Contains(name))
                return assetBundle.Load(name);

            return null;
        }

        public static UnityEngine.Object Load(string filename, int version, string name)
        {
            // The path built here must equal the url that was passed to Download, because bundles
            // are keyed by url plus version.
            string url = AssetBundlesPath.ContentAssetBundlePath(filename);
            var assetBundle = AssetBundlesResource.GetBundle(url, version);
            if (assetBundle != null)
                return assetBundle.Load(name);

            return null;
        }

        public static UnityEngine.Object Load(AssetBundle assetBundle, string name, Type type)
        {
            if (assetBundle.Contains(name))
                return assetBundle.Load(name, type);

            return null;
        }

        public static UnityEngine.Object Load(string filename, int version, string name, Type type)
        {
            string url = AssetBundlesPath.ContentAssetBundlePath(filename);
            var assetBundle = AssetBundlesResource.GetBundle(url, version);
            if (assetBundle != null)
                return assetBundle.Load(name, type);

            return null;
        }

        /// <summary>
        /// There is no null or membership check, so the bundle must be non-null.
        /// </summary>
        public static UnityEngine.Object[] LoadAll(AssetBundle assetBundle)
        {
            return assetBundle.LoadAll();
        }

        public static UnityEngine.Object[] LoadAll(AssetBundle assetBundle, System.Type type)
        {
            return assetBundle.LoadAll(type);
        }

        public static UnityEngine.Object[] LoadAll(string filename, int version)
        {
            string url = AssetBundlesPath.ContentAssetBundlePath(filename);
            var assetBundle = AssetBundlesResource.GetBundle(url, version);
            if (assetBundle != null)
                return assetBundle.LoadAll();

            return null;
        }

        public static UnityEngine.Object[] LoadAll(string filename, int version, System.Type type)
        {
            string url = AssetBundlesPath.ContentAssetBundlePath(filename);
            var assetBundle = AssetBundlesResource.GetBundle(url, version);
            if (assetBundle != null)
                return assetBundle.LoadAll(type);

            return null;
        }

        public static void LoadAsync(AssetBundle assetBundle, string name, Type type, Action<AssetBundle, UnityEngine.Object> onComplete)
        {
            // Checked first, so a missing asset completes synchronously with null instead of
            // starting a coroutine.
            if (assetBundle.Contains(name))
                resourceRef.LoadAsync(assetBundle, name, type, onComplete);
            else
                onComplete(assetBundle, null);
        }

        public static void LoadAsync(string filename, int version, string name, Type type, Action<UnityEngine.Object> onComplete)
        {
            string url = AssetBundlesPath.ContentAssetBundlePath(filename);
            var assetBundle = AssetBundlesResource.GetBundle(url, version);
            // A missing bundle and a missing asset both report null to the callback synchronously.
            if (assetBundle != null)
            {
                if (assetBundle.Contains(name))
                    resourceRef.LoadAsync(assetBundle, name, type, onComplete);
                else
                    onComplete(null);
            }
            else
                onComplete(null);
        }

        public static void Unload(string filename, int version, bool allObjects = false)
        {
            string url = AssetBundlesPath.ContentAssetBundlePath(filename);
            // Unloads at once, even if a LoadAsync on this bundle is still running.
            AssetBundlesResource.Unload(url, version, allObjects);
        }

        public static void UnloadAsync(string filename, int version, bool allObjects = false)
        {
            string url = AssetBundlesPath.ContentAssetBundlePath(filename);
            // Delays the unload until the loader has no asynchronous load in flight; loads on any
            // bundle count.
            resourceRef.UnloadAsync(url, version, allObjects);
        }

        public static void CleanCache(Action<Boolean> onComplete)
        {
            // The callback runs only when caching is enabled.
            resourceRef.CleanCache(onComplete);
        }
    }
}
