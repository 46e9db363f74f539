namespace UIMenu
{
    /// <summary>
    /// A plain continue page that only shows and hides itself; it has no data or listeners of its
    /// own.
    /// </summary>
    public class PageContinueMenuHomeContent : IMenuContent
    {
        /// <summary> 
        /// Activates the internal.
        /// </summary> 
        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
        }

        /// <summary> 
        /// Deactivates the internal.
        /// </summary> 
        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
        }

        /// <summary> 
        /// Registers the menu content id.
        /// </summary> 
        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "PageContinueMenuHomeContent";
            }

            // The id is the hash of the name, so lookups elsewhere must hash the same string.
            contentId = contentIdName.GetHashCode();
        }
    }
}
