/*
 * Shows the zero-to-hero ascent ladder: a fixed "zero" element, a filled grid of ascent steps, and
 * a fixed "hero" element, each lit according to whether its achievement has been reached. Nothing
 * is set up unless AchievementConnector reports a connection. Setup fills the grid once, maps each
 * achievement ID to its UI element, marks each element reached or not, lays out the grid and
 * scroll view, and then centres the view on the last reached level. Achievement updates call
 * SetAscent again, and Dealloc removes that handler from AchievementsTool's event.
 */
using UnityEngine;

namespace UIMenu
{
    public class PageZeroHeroContent : IMenuContent
    {
        [SerializeField]
        private Collider[] scrollCollider;
        [SerializeField]
        private UIScrollView scrollView;
        [SerializeField]
        private UIGridFiller filler;
        [SerializeField]
        private UIViewChild mover;

        [SerializeField]
        private UIAscentElem zero;
        [SerializeField]
        private UIAscentElem hero;
       
        /// <summary>
        /// Maps an achievement ID to the UI element that shows it; the lookups in SetAscent need
        /// every configured ID to be present.
        /// </summary>
        private System.Collections.Generic.Dictionary<int , UIAscentElem> uiAchievementsDescriptorList;
        private UIAscentElem lastActivated;

        #region implemented abstract members of IMenuContent
        
        protected override void InternalUnLoadTexture ()
        {
            AtlasLoader.UnloadContent("PageZeroHeroContent");
        }
        
        protected override void InternalLoadTexture ()
        {
            AtlasLoader.LoadContent("PageZeroHeroContent", OnTextureLoadRequestCompleted);
        }

        private void OnAchievementUpdate(IAchievementDescriptor elemToUpdate)
        {
            SetAscent();
	}

        private void SetLastActivated(int iID)
        {
            // Throws KeyNotFoundException when the ID has no element in the map.
            lastActivated = uiAchievementsDescriptorList[iID];
        }

        private void SetAscent()
        {
            var elems = AscentElemConfigurator.Instance;
            // The zero element is handled first, then each ascent step in list order, then hero,
            // and each is activated according to its Reached flag.
            uiAchievementsDescriptorList[elems.Zero.ID].SetElemActive(elems.Zero.Reached);

            for (int i = 0; i < elems.AscentList.Length; i++)
            {
                uiAchievementsDescriptorList[elems.AscentList[i].ID].SetElemActive(elems.AscentList[i].Reached);
            }

            uiAchievementsDescriptorList[elems.Hero.ID].SetElemActive(elems.Hero.Reached);

            // The last ascent level from the configurator is used as a key in the map, and it
            // marks the element the panel later centres on.
            SetLastActivated(elems.GetLastAscentLevel);
        }

        private void PopulateAscentGrid()
        {
            // A non-empty grid means setup already ran, so the elements and the map are built only
            // on the first call.
            if (filler.Count == 0) //populate only once
            {
                var elems = AscentElemConfigurator.Instance;
                uiAchievementsDescriptorList = new System.Collections.Generic.Dictionary<int, UIAscentElem>();

                // Dictionary.Add throws on a duplicate key, so the zero, hero and ascent IDs have
                // to be distinct.
                uiAchievementsDescriptorList.Add(elems.Zero.ID, zero);
                uiAchievementsDescriptorList.Add(elems.Hero.ID, hero);
                zero.SetInfo(LanguageLabelManager.Instance().GetText(elems.Zero.LabelKey), elems.Zero.IconName);
                for (int i = 0; i < elems.AscentList.Length; i++)
                {
                    // Each ascent step gets a new grid element named after its ID, and that
                    // element's UIAscentElem is registered and given a localized label and an
                    // icon.
                    var elem = this.filler.AddElem(elems.AscentList[i].ID.ToString()).GetComponent<UIAscentElem>();
                    uiAchievementsDescriptorList.Add(elems.AscentList[i].ID, elem);
                    elem.SetInfo(LanguageLabelManager.Instance().GetText(elems.AscentList[i].LabelKey), elems.AscentList[i].IconName);
                }
            }
        }
        
        protected override void InternalInitialize ()
        {
            if (AchievementConnector.Instance.IsConnected)
            {
                SetupPage();
            }
        }

        private void SetCollider(bool iOnOff)
        {
            for (int i = 0; i < scrollCollider.Length; i++)
            {
                this.scrollCollider[i].enabled = iOnOff;
            }
        }

        private void MovePanel()
        {
            //desactivar el colisionador
            SetCollider(false);
            // Colliders are switched back on only in the callback that runs when centring
            // completes.
            this.mover.CenterTo(this.lastActivated.transform, delegate(){
                this.SetCollider(true);
            });
        }

        private void SetupPage()
        {
            // The order matters: the elements must exist before SetAscent lights them and picks
            // lastActivated, and the grid and scroll view must be laid out before MovePanel
            // centres on that element.
            this.PopulateAscentGrid();
            this.SetAscent();
            this.filler.Reposition();
            this.scrollView.ResetPosition();
            this.MovePanel();
        }
        
        protected override void InternalActivate ()
        {
            gameObject.SetActive(true);
            // Setup runs again on every activation, so the reached states and the scroll position
            // are refreshed each time the page opens.
            if (AchievementConnector.Instance.IsConnected)
            {
                SetupPage();
            }
        }

        public override void Dealloc ()
        {
            base.Dealloc ();
            AchievementsTool.Instance.AchievementUpdatedEvent -= OnAchievementUpdate;
        }
        
        protected override void InternalDeactivate ()
        {
            gameObject.SetActive(false);
        }
        
        protected override void InternalInitialDeactivate ()
        {
        }
        
        protected override void RegisterMenuContentId ()
        {
            if( contentIdName == string.Empty)
            {
                contentIdName = "PageZeroHeroContent";
            }
            contentId = contentIdName.GetHashCode();
        }
        #endregion

        protected virtual void Update()
        {
            
        }
    }
}
