/*
 * Menu page that does nothing on initialization or activation; on deactivation it stops its start
 * fade animation and hides itself.
 */
using UIAnimations;
using UnityEngine;

namespace UIMenu
{
    public class PagePreMainMenuContent : IMenuContent
    {
        [SerializeField]
        private UITimedFade animationStart;

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "PagePreMainMenuContent";
            }
            // The id is the hash of the content name, so lookups by that name's hash find this
            // page.
            contentId = contentIdName.GetHashCode();
        }

        protected override void InternalInitialize()
        {

        }

        protected override void InternalActivate()
        {

        }

        protected override void InternalDeactivate()
        {
            animationStart.StopAnimations();
            gameObject.SetActive(false);
        }
    }
}
