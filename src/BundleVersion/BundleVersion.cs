namespace BundleVersion
{
    /// <summary>
    /// Resource cache status.
    /// </summary>
    public enum CacheStatus
    {
        /// <summary>
        /// The first member is the default value 0, so an unset status reads as CacheUpdated.
        /// </summary>
        CacheUpdated,
        CacheNotUpdated
    }

    /// <summary>
    /// Current resource version information.
    /// </summary>
    public static class Current
    {
        /// <summary>
        /// Resources bundle version.
        /// </summary>
        public const string version = "2.31";
    }
}
