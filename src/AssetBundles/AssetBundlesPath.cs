namespace AssetBundles
{
    /// <summary>
    /// Where the content asset bundles are found: the bundles' local url, followed by the file name.
    /// </summary>
    public static class AssetBundlesPath
    {
        public static string ContentAssetBundlePath(string filename)
        {
            return ABM.AssetBundlesInfo.GetLocalUrl() + "/" + filename;
        }
    }
}
