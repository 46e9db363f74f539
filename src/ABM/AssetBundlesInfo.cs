using System.IO;

using UnityEngine;

namespace ABM {
    /* Contains all data required to find the right AssetBundle after build. */
    public static class AssetBundlesInfo {
        /// <summary>
        /// Project wide version of the asset bundles.
        /// </summary>
        public const int _SHARED_VERSION = 1;

        /// <summary>
        /// Extension assigned to all assetbundle files.
        /// </summary>
        public const string _EXTENSION = ".assetbundle";

        /// <summary>
        /// suffix della generazione di assetbundles.
        /// </summary>
        public const string _SUFFIX = "-android";

        /// <summary>
        /// Url to existing assets used as initial startup download. Not yet testes.
        /// </summary>
        public static readonly string _LOCAL_URL = string.Empty;

        /// <summary>
        /// Remote URL, can be used by parsing local file on the fly with the right data to determinate the right URL, for a single country, a single device etc...
        /// </summary>
        public static readonly string _REMOTE_URL = string.Empty;

        // Android SPECIFIC
        static AssetBundlesInfo() {
            // Points inside the installed APK, where Android streaming assets are stored. It can
            // be set only here because the field is static readonly.
            _LOCAL_URL = "jar:file://" + Application.dataPath + "!/assets/Android";

            // Remote
            _REMOTE_URL = string.Empty;
        }

        /* Return the correct file path based on the loaction of the asset bundles.
         * Loactions available: local, remote */

        public static string GetLocalUrl() {
            return _LOCAL_URL;
        }

        public static string GetRemoteUrl() {
            return _REMOTE_URL;
        }

        #region version
        public static int GetVersion(int id) {
            return AssetBundlesRegister.GetVersion(id);
        }
        #endregion

        #region Name
        // full
        /// <summary>
        /// Gibes the full name of an assetbundle.
        /// </summary>
        /// <param name="name">Plain name</param>
        /// <param name="version">Plain version</param>
        /// <returns>The full assetbundle name</returns>
        public static string GetAssetBundleFileName(string name, string version) {
            // Example: name "stadium" with version "1" gives "stadium-1-android.assetbundle".
            return name + "-" + version + _SUFFIX + _EXTENSION;
        }

        public static string GetAssetBundleFileName(int id) {
            return GetAssetBundleFileName(AssetBundlesRegister.GetName(id), AssetBundlesRegister.GetVersion(id).ToString());
        }
        #endregion


        #region Utilities
        /// <summary>
        /// Gets the local file path.
        /// </summary>
        /// <returns>The local file path.</returns>
        /// <param name="id">Identifier.</param>
        public static string GetLocalFilePath(int id) {
            // Uses Path.DirectorySeparatorChar, which on Android is '/', the separator the
            // jar:file URL needs.
            return _LOCAL_URL + Path.DirectorySeparatorChar + GetAssetBundleFileName(id);
        }

        /// <summary>
        /// Gets the remote file path.
        /// </summary>
        /// <returns>The remote file path.</returns>
        /// <param name="id">Identifier.</param>
        public static string GetRemoteFilePath(int id) {
            return _REMOTE_URL + Path.DirectorySeparatorChar + GetAssetBundleFileName(id);
        }
        #endregion

        #region Local - Remote new Management
        public static string GetAssetBundleFilePath(int id) {
            // Every download path currently resolves to the local APK location.
            return GetLocalFilePath(id);
        }
        #endregion
    }
}
