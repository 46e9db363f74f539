/*
 * Lists sponsors sorted by level. Initialization adds one grid element per sponsor, and each
 * activation passes a freshly sorted list to the grid.
 */
using UnityEngine;
using FootballManagement;

namespace UIMenu
{
    public class PageSponsorContent : IMenuContent
    {
        [SerializeField]
        private UISponsorFiller sponsorGrid;

        void OnDestroy()
        {
            // Drops the grid reference when this object is destroyed.
            sponsorGrid = null;
        }

        #region IMenuContent_Impls

        protected override void InternalInitialize()
        {
            // An empty sorted list adds no elements.
            SponsorData[] sponsors = ManagementDataManager.GetInstance().GetSponsorsSortedByLevel().ToArray();
            for (int i = 0; i < sponsors.Length; i++)
            {
                sponsorGrid.AddSponsor(sponsors[i]);
            }
        }

        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("PageSponsorContent");
        }
        
        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PageSponsorContent", OnTextureLoadRequestCompleted);
        }

        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            // The list is fetched and sorted again on every activation, so the grid gets the
            // current order each time it is shown.
            sponsorGrid.UpdateElem(ManagementDataManager.GetInstance().GetSponsorsSortedByLevel().ToArray());
        }

        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "PageSponsorContent";
            }
            contentId = contentIdName.GetHashCode();
        }

        /// <summary>
        /// Adds nothing to the base cleanup.
        /// </summary>
        public override void Dealloc()
        {
            base.Dealloc();
        }
        
        #endregion // IMenuContent_Impls
    }
}
