namespace ABM {
    /// <summary>
    /// The id is an int, usually built by hashing a name (see AssetBundlesIds). Requests with equal
    /// ids target the same bundle.
    /// </summary>
    public abstract class BaseRequest {
        /// <summary>
        /// Unique asset bundle id.
        /// Use the hashcode of any unique identifier for any different assetbundle you need.
        /// </summary>
        public int assetBundleId;
    }
}
