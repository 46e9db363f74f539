/*
 * Builds the request objects passed to AssetBundlesManager.Download and Load, filling only the
 * fields each overload names through object initializers. The load overloads come in pairs: one
 * takes a single resourceName, the other a resourcesName array. Supplying a download path and
 * version also sets autoload, and supplying an unload option also sets autounload. These two flags
 * decide whether the manager schedules a download before the loads and an unload after them.
 */
using System;

using UnityEngine;

namespace ABM {

    /// <summary>
    /// Asset Bundles Utilities classes. Fast arguments managing for AssetBundlesRequests objects.
    /// </summary>
    public static class AssetBundlesUtils {
        #region DownloadRequest

        /// <summary>
        /// Builds a new download request for the given asset bundle id.
        /// </summary>
        /// <param name="assetBundleId">Asset bundle identifier.</param>
        /// <returns>A new download request.</returns>
        public static DownloadRequest BuildDownloadRequest(int assetBundleId) {
            // Defaults come from AssetBundlesInfo: the path is the local URL, a separator, then
            // name-version-android.assetbundle, so a bundle named "x" at version 1 resolves to a
            // file ending in x-1-android.assetbundle.
            return BuildDownloadRequest(assetBundleId, AssetBundlesInfo.GetAssetBundleFilePath(assetBundleId), AssetBundlesInfo.GetVersion(assetBundleId));
        }

        /// <summary>
        /// Builds a new download request for the given paramters set, overriding the end defaults.
        /// </summary>
        /// <param name="assetBundleId">Asset bundle identifier.</param>
        /// <param name="downloadPath">Asset bundle local download path.</param>
        /// <param name="assetBundleVersion">Asset bundle version.</param>
        /// <returns>A new download request.</returns>
        public static DownloadRequest BuildDownloadRequest(int assetBundleId, string downloadPath, int assetBundleVersion) {
            return new DownloadRequest() { assetBundleId = assetBundleId, downloadPath = downloadPath, assetBundleVersion = assetBundleVersion };
        }
        #endregion

        #region LoadRequest
        /// <summary>
        /// Load without download: the bundle must already be in the manager's memory cache when the
        /// load task runs, or the task reports the error "no ab to load from".
        /// </summary>
        public static LoadRequest BuildLoadRequest(int assetBundleId, string resourceName, Type resourceType) {
            return new LoadRequest() { assetBundleId = assetBundleId, resourceName = resourceName, resourceType = resourceType };
        }

        /// <summary>
        /// Same as the single form, but fills resourcesName without assigning resourceName.
        /// </summary>
        public static LoadRequest BuildLoadRequest(int assetBundleId, string[] resourcesName, Type resourceType) {
            return new LoadRequest() { assetBundleId = assetBundleId, resourcesName = resourcesName, resourceType = resourceType };
        }

        /// <summary>
        /// Setting autoload makes the manager enqueue a download first when the bundle is not
        /// cached; the download task gets priority 400 and the load task 200.
        /// </summary>
        public static LoadRequest BuildLoadRequest(int assetBundleId, string resourceName, Type resourceType, string downloadPath, int assetBundleVersion) {
            return new LoadRequest() { assetBundleId = assetBundleId, downloadPath = downloadPath, assetBundleVersion = assetBundleVersion, resourceName = resourceName, resourceType = resourceType, autoload = true };
        }

        public static LoadRequest BuildLoadRequest(int assetBundleId, string[] resourcesName, Type resourceType, string downloadPath, int assetBundleVersion) {
            return new LoadRequest() { assetBundleId = assetBundleId, downloadPath = downloadPath, assetBundleVersion = assetBundleVersion, resourcesName = resourcesName, resourceType = resourceType, autoload = true };
        }

        /// <summary>
        /// The callbacks go into a callback set keyed by resource name; a second load of the same
        /// name while one is queued or running adds its callbacks to that set instead of creating
        /// another task.
        /// </summary>
        public static LoadRequest BuildLoadRequest(int assetBundleId, string resourceName, Type resourceType, Action<int, string, UnityEngine.Object> onComplete, Action<int, string, string> onError) {
            return new LoadRequest() { assetBundleId = assetBundleId, resourceName = resourceName, resourceType = resourceType, onComplete = onComplete, onError = onError };
        }

        public static LoadRequest BuildLoadRequest(int assetBundleId, string[] resourcesName, Type resourceType, Action<int, string, UnityEngine.Object> onComplete, Action<int, string, string> onError) {
            return new LoadRequest() { assetBundleId = assetBundleId, resourcesName = resourcesName, resourceType = resourceType, onComplete = onComplete, onError = onError };
        }

        /// <summary>
        /// Combines the autoload behaviour with per-request callbacks.
        /// </summary>
        public static LoadRequest BuildLoadRequest(int assetBundleId, string resourceName, Type resourceType, string downloadPath, int assetBundleVersion, Action<int, string, UnityEngine.Object> onComplete, Action<int, string, string> onError) {
            return new LoadRequest() { assetBundleId = assetBundleId, downloadPath = downloadPath, assetBundleVersion = assetBundleVersion, resourceName = resourceName, resourceType = resourceType, autoload = true, onComplete = onComplete, onError = onError };
        }

        public static LoadRequest BuildLoadRequest(int assetBundleId, string[] resourcesName, Type resourceType, string downloadPath, int assetBundleVersion, Action<int, string, UnityEngine.Object> onComplete, Action<int, string, string> onError) {
            return new LoadRequest() { assetBundleId = assetBundleId, downloadPath = downloadPath, assetBundleVersion = assetBundleVersion, resourcesName = resourcesName, resourceType = resourceType, autoload = true, onComplete = onComplete, onError = onError };
        }

        /***            ABM autounload      **/

        public static LoadRequest BuildLoadRequest(int assetBundleId, string resourceName, Type resourceType, string downloadPath, int assetBundleVersion, Action<int, string, UnityEngine.Object> onComplete, Action<int, string, string> onError, AssetBundlesManager.UnloadOptions unloadOption) {
            // Autounload makes the manager enqueue an unload of the bundle at priority 100 after
            // scheduling the loads; AutoUnloadCompressed frees only the compressed data, while
            // AutoUnloadAllObjects also frees the objects loaded from the bundle.
            return new LoadRequest() { assetBundleId = assetBundleId, downloadPath = downloadPath, assetBundleVersion = assetBundleVersion, resourceName = resourceName, resourceType = resourceType, autoload = true, onComplete = onComplete, onError = onError, autounload = true, unloadOption = unloadOption };
        }

        public static LoadRequest BuildLoadRequest(int assetBundleId, string[] resourcesName, Type resourceType, string downloadPath, int assetBundleVersion, Action<int, string, UnityEngine.Object> onComplete, Action<int, string, string> onError, AssetBundlesManager.UnloadOptions unloadOption) {
            // The unload task id is built from the bundle id and the option, so repeated requests
            // with the same pair add only one pending unload.
            return new LoadRequest() { assetBundleId = assetBundleId, downloadPath = downloadPath, assetBundleVersion = assetBundleVersion, resourcesName = resourcesName, resourceType = resourceType, autoload = true, onComplete = onComplete, onError = onError, autounload = true, unloadOption = unloadOption };
        }

        #endregion
    }
}
