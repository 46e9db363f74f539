namespace ABM {
    /// <summary>
    /// Use this type of request to dowload an asset bundle.
    /// </summary>
    public class DownloadRequest : BaseRequest {
        /// <summary>
        /// Remote or local download path based on your game needs.
        /// </summary>
        public string downloadPath;

        /// <summary>
        /// AssetBundle actual version to load.
        /// Unity uses this data to determinate if it's needed to clean or override the cache for a given asset bundle.
        /// </summary>
        public int assetBundleVersion;
    }
}
