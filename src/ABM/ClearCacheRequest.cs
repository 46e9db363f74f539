namespace ABM {

    /// <summary>
    /// Use this type of request to clean the asset bundle cache.
    /// </summary>
    public class ClearCacheRequest : BaseRequest {
        /// <summary>
        /// Indica se il cache clean deve essere eseguito in contemporanea con il task oppure se deve essere eseguito in tranquillita'. Valore di default: <c>true</c>
        /// </summary>
        public bool immediate = true;
    }
}
