/*
 * A speed control shown during play. It forwards a speed command to its speed button and changes
 * speed when pressed. At initialization it registers its indicator transform with the tutorial
 * commentary event for the speed page, if that event exists. The atlas name and the default
 * content id name are the same string.
 */
using UnityEngine;

namespace UIMenu
{
    public class TimingContent : IMenuContent
    {
       #region Private to inspector
        [SerializeField] private InGameSpeedItem speedButton;
        [SerializeField] private Transform indicatorTransf;
        #endregion


       #region Accesors
        /// <summary>
        /// Write-only; the command is stored on the speed button, not on this content.
        /// </summary>
        public GameCommand SpeedCommand{
            set{
             speedButton.SpeedCommand = value;   
            }
        }
        #endregion
        
        #region IMenuContent methods
        protected override void InternalUnLoadTexture ()
        {
              AtlasLoader.UnloadContent("TimingMenuContent");
        }

        protected override void InternalLoadTexture ()
        {
              AtlasLoader.LoadContent("TimingMenuContent", OnTextureLoadRequestCompleted);
        }
        
        protected override void InternalInitialize ()
        {
            LifeEvents.EventTutorialCommentary lifeEvent = LifeEvents.LifeEventsManager.Instance.GetEventById("EventTutorialCommentary") as LifeEvents.EventTutorialCommentary;
            // The indicator is added only when the tutorial commentary event is found and is of
            // the expected type.
            if (lifeEvent != null)
            {
                LifeEvents.IndicatorInfo tutorialIndicatorInfo = new LifeEvents.IndicatorInfo(indicatorTransf);
                // AddOrReplaceIndicator means initializing again replaces the previous indicator
                // for the speed page.
                lifeEvent.AddOrReplaceIndicator(tutorialIndicatorInfo, LifeEvents.EventTutorialCommentary.PageIdx.Speed);
            }

        }
        
        protected override void InternalActivate ()
        {
            this.gameObject.SetActive(true);
        }
        
        protected override void InternalDeactivate ()
        {
            this.gameObject.SetActive(false);
        }
        #endregion
        
        #region OnClick Events
        private void OnSpeedPressed()
        {
            // The speed change itself is handled by the speed button.
            speedButton.ChangeSpeed();
        }
        #endregion

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "TimingMenuContent";
            }
            contentId = contentIdName.GetHashCode();
        }

        #region Underlying methods
        public override void Dealloc()
        {
            base.Dealloc();
        }
        #endregion
    }
}
