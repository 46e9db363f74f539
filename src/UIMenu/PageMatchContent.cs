using UnityEngine;
using GameLogic;

/// <summary>
/// Our custom class to import the pages
/// this class has the information that we want
/// and the control to apply the differents type of events.
/// There are a variety of pages  with information depend of the event that is selected(normal match, train, etc).
/// </summary>

namespace UIMenu
{
    /// <summary>
    /// One page on the match selection screen, holding its event manager, page id and width.
    /// </summary>
    public class PageMatchContent : IMenuContent
    { 
        [SerializeField]
        public UIMatchSelectorEventManager matchEventManager;
       
        [HideInInspector]
        public int id;
        [HideInInspector]
        public int pageWidth;
        [SerializeField] 
        private UISprite backGround;

        private int selectedEvent;

        protected override void InternalActivate ()
        {
            gameObject.SetActive(true);

            // The page width is read from the background each time the page activates, so it
            // follows sprite changes.
            pageWidth = backGround.width;
        }

        protected override void InternalDeactivate ()
        {
            gameObject.SetActive(false);
        }

        protected override void InternalInitialDeactivate ()
        {
            gameObject.SetActive(false);
        }

        protected override void RegisterMenuContentId ()
        {
            if(contentIdName == string.Empty) contentIdName = "PageMatchContent";
            contentId = contentIdName.GetHashCode();
        }
        
        public override void Dealloc ()
        {
            base.Dealloc();
        }

        public void UpdateUI()
        {
            matchEventManager.UpdateInfo();
            // Re-selects the stored event index after refreshing; the index defaults to 0 and
            // nothing here changes it.
            matchEventManager.SelectEvent(selectedEvent);
        }

        public void OnDeactivate()
        {
            matchEventManager.OnDeactivate();
        }

        public void SetBackground(string name)
        {
            backGround.spriteName = name;
        }
    }
}
