/*
 * Keeps two tables keyed by url followed by version: one for bundles waiting to download and one
 * for bundles already loaded. A download request enters the pending table at most once per key.
 * The loader's coroutine calls Progress repeatedly; it runs one WWW download at a time from the
 * pending table, reports progress, counts checks made with no network or no progress toward a
 * time-out, and passes a finished download to CheckWWWStatus. On success the entry moves to the
 * loaded table and its completion callback runs; on an error or time-out the entry is removed and
 * its error callback runs. Progress, CheckWWWStatus and ErrorProcedure share the active download
 * and its counters as static state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
    public static class AssetBundlesResource
    {
        /// <summary>
        /// Both limits are counted in Progress calls, not seconds, so the real time-out depends on
        /// how often Progress runs.
        /// </summary>
        private const int maxNetworkTimeOut = 20; //if there is no network for this many progress checks, it will time out.
        private const int maxProgressTimeOut = 1000; //if there is network but zero progress made for this many progress checks, it will time out.

        /// <summary>
        /// Record for one bundle: the request's callbacks and package number, plus the AssetBundle
        /// once it is loaded.
        /// </summary>
        private class AssetBundleRef
        {
            public AssetBundle assetBundle;
            public int version;
            public string url;
            public int package;
            public Action<string, float> downloadProgressCallback;
            public Action<string, string, int, int> downloadErrorCallback;
            public Action<AssetBundle> onCompleteCallback;

            public AssetBundleRef(string strUrlIn, int intVersionIn, int packageIn, Action<string, float> downloadProgressCallback, Action<string, string, int, int> downloadErrorCallback, Action<AssetBundle> onCompleteCallback)
            {
                url = strUrlIn;
                version = intVersionIn;
                package = packageIn;
                this.downloadProgressCallback = downloadProgressCallback;
                this.downloadErrorCallback = downloadErrorCallback;
                this.onCompleteCallback = onCompleteCallback;
            }
        };

        /// <summary>
        /// Pending downloads. An entry stays here until its download succeeds or fails.
        /// </summary>
        private static Dictionary<string, AssetBundleRef> AssetBundleToDownloadRefs;
        /// <summary>
        /// Loaded bundles, filled by CheckWWWStatus and emptied by Unload.
        /// </summary>
        private static Dictionary<string, AssetBundleRef> dictAssetBundleRefs;

        static AssetBundlesResource()
        {
            dictAssetBundleRefs = new Dictionary<string, AssetBundleRef>();
            AssetBundleToDownloadRefs = new Dictionary<string, AssetBundleRef>();
        }

        public static bool BundleIsDownloaded(string url, int version)
        {
            string keyname = url + version;
            return dictAssetBundleRefs.ContainsKey(keyname);
        }

        public static bool BundlesDownloadListIsEmpty()
        {
            return AssetBundleToDownloadRefs.Count == 0;
        }

        public static AssetBundle GetBundle(string url, int version)
        {
            string keyName;
            GetKeyName(url, version, out keyName);

            AssetBundleRef bundleRef;
            if (dictAssetBundleRefs.TryGetValue(keyName, out bundleRef))
            {
                return bundleRef.assetBundle;
            }
            else
            {
                return null;
            }
        }

        private static void GetKeyName(string url, int version, out string keyname)
        {
            keyname = url + version;
        }

        public static bool BundleIsInDownloading(string url, int version)
        {
            string keyName;
            GetKeyName(url, version, out keyName);
            return AssetBundleToDownloadRefs.ContainsKey(keyName);
        }

        public static bool AddBundleToDownloadList(string url, int version, int package, Action<string, float> progressCallback, Action<string, string, int, int> errorCallback, Action<AssetBundle> onComplete)
        {
            bool added = false;

            // A request for a key that is already loaded or queued is ignored and returns false,
            // so its callbacks are never called.
            if (!BundleIsDownloaded(url, version) && !BundleIsInDownloading(url, version))
            {
                AssetBundleRef request = new AssetBundleRef(url, version, package, progressCallback, errorCallback, onComplete);
                string keyName;
                GetKeyName(url, version, out keyName);
                AssetBundleToDownloadRefs.Add(keyName, request);
                added = true;
            }

            return added;
        }

        private static WWW www_Downloading;
        private static AssetBundleRef currentBundle_Downloading;
        private static int currentDowloadTimeWithoutProgress;
        private static int currentDowloadTimeWithoutNetwork;
        /// <summary>
        /// The last progress value seen. Any change to it resets both counters.
        /// </summary>
        private static float previousProgress;

        // Update function.
        public static bool Progress()
        {
            var hasNext = false;
            // A new download starts only when none is active; otherwise this call just watches the
            // current one. Callers must check BundlesDownloadListIsEmpty first, because with an
            // empty table and no active download there is nothing to watch below.
            if ((AssetBundleToDownloadRefs.Count > 0) && (www_Downloading == null))
            {
                Dictionary<string, AssetBundleRef>.ValueCollection valueColl = AssetBundleToDownloadRefs.Values;
                System.Collections.IEnumerator enu = valueColl.GetEnumerator();
                enu.MoveNext();
                // Takes whichever entry the dictionary enumerates first. That entry stays in the
                // pending table until its download finishes.
                AssetBundleRef abrf = (AssetBundleRef)enu.Current;
                // Works on a copy, so the stored pending record is not changed.
                currentBundle_Downloading = new AssetBundleRef(abrf.url, abrf.version, abrf.package, abrf.downloadProgressCallback, abrf.downloadErrorCallback, abrf.onCompleteCallback);
                // The version is used as the cache version, so a cached bundle with the same url
                // and version is used instead of downloading again.
                www_Downloading = WWW.LoadFromCacheOrDownload(currentBundle_Downloading.url, currentBundle_Downloading.version);

                currentDowloadTimeWithoutProgress = 0;
                currentDowloadTimeWithoutNetwork = 0;
                previousProgress = 0;
            }

            // Read before the time-out checks, so a finished download still goes to CheckWWWStatus
            // unless a time-out fires in the same call.
            hasNext = www_Downloading.isDone;

            // Returns the current download progress
            if (currentBundle_Downloading.downloadProgressCallback != null)
                currentBundle_Downloading.downloadProgressCallback(currentBundle_Downloading.url, www_Downloading.progress);

            // Checks if currently downloading file for an error (by checking if there is no internet connection, or no progress, for a period of time, then timing out).
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // With a limit of 20, the 21st offline check with no change in progress in between
                // triggers the time-out.
                currentDowloadTimeWithoutNetwork++;
            }
            else
            {
                if (previousProgress == www_Downloading.progress)
                {
                    currentDowloadTimeWithoutProgress++;
                }
                else
                {
                    currentDowloadTimeWithoutProgress = 0;
                    currentDowloadTimeWithoutNetwork = 0;
                    previousProgress = www_Downloading.progress;
                }
            }

            // The test is strictly greater, so with a limit of 1000 the 1001st check without
            // progress times out.
            if (currentDowloadTimeWithoutProgress > maxProgressTimeOut || currentDowloadTimeWithoutNetwork > maxNetworkTimeOut)
            {
                string keyName;
                GetKeyName(currentBundle_Downloading.url, currentBundle_Downloading.version, out keyName);
                ErrorProcedure(keyName, "TIME OUT");
                // Makes sure CheckWWWStatus is skipped for the download that was just disposed.
                hasNext = false;
            }

            if (hasNext)
                hasNext = CheckWWWStatus();

            // True only when a download finished without error and was stored.
            return hasNext;
        }

        private static void ErrorProcedure(string keyName, string ErrorMessage) 
        {
            // Removing the pending entry means a failed bundle is not retried unless Download is
            // called again.
            AssetBundleToDownloadRefs.Remove(keyName);
            if (currentBundle_Downloading.downloadErrorCallback != null) {
                currentBundle_Downloading.downloadErrorCallback(ErrorMessage, currentBundle_Downloading.url, currentBundle_Downloading.version, currentBundle_Downloading.package);
            }
            www_Downloading.Dispose();
            // Clearing it lets the next Progress call start the next pending entry.
            www_Downloading = null;
        }

        /// <summary>
        /// Must run only after the WWW has finished, because it reads error and assetBundle
        /// directly; Progress calls it only after isDone.
        /// </summary>
        public static bool CheckWWWStatus()
        {
            var hasNext = false;

            if (www_Downloading != null)
            {
                string keyName;
                GetKeyName(currentBundle_Downloading.url, currentBundle_Downloading.version, out keyName);

                if (!string.IsNullOrEmpty(www_Downloading.error))
                {
                    ErrorProcedure(keyName, www_Downloading.error);
                    hasNext = false;
                }
                else
                {
                    currentBundle_Downloading.assetBundle = www_Downloading.assetBundle;
                    AssetBundleToDownloadRefs.Remove(keyName);
                    // The record moves from pending to loaded before the callback runs, so a
                    // callback that asks for the same key sees it as loaded.
                    dictAssetBundleRefs.Add(keyName, currentBundle_Downloading);

                    if (currentBundle_Downloading.onCompleteCallback != null)
                        currentBundle_Downloading.onCompleteCallback(currentBundle_Downloading.assetBundle);

                    // Cleared so that the next Progress call starts another entry.
                    www_Downloading = null;
                    currentBundle_Downloading = null;
                    hasNext = true;
                }
            }

            return hasNext;
        }

        // Unloads an asset bundle. First determines if the asset bundle is downloaded. Afterwards, the asset bundle is Unloaded from memory.
        public static bool Unload(string url, int version, bool allObjects)
        {
            string keyname = url + version;
            AssetBundleRef abRef;
            if (dictAssetBundleRefs.TryGetValue(keyname, out abRef))
            {
                // With allObjects true, Unity also destroys the objects already loaded from the
                // bundle; with false it keeps them.
                abRef.assetBundle.Unload(allObjects);
                abRef.assetBundle = null;
                // Removing the key lets a later Download fetch the bundle again.
                dictAssetBundleRefs.Remove(keyname);
                return true;
            }
            return false;
        }
    }
}
