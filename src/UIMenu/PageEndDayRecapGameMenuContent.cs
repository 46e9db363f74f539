/*
 * In-game variant of the end-of-day recap. It reuses the parent's atlas name, title and
 * previous-week match list, then starts the mandatory life events on each activation. Its content
 * id falls back to "PageEndDayRecapGameContent", and its second button leaves the game mode
 * instead of navigating menus.
 */
using UnityEngine;
using FootballManagement;

namespace UIMenu
{
    public class PageEndDayRecapGameMenuContent : PageEndDayRecapContent
    {                   
        //-----------------------------------------------
        protected override void InternalUnLoadTexture() { AtlasLoader.UnloadContent("PageEndDayRecapContent"); }
        /// <summary>
        /// Loads the parent's atlas name, so both pages draw from the same atlas.
        /// </summary>
        protected override void InternalLoadTexture() { AtlasLoader.LoadContent("PageEndDayRecapContent", OnTextureLoadRequestCompleted); }
		
		
        //-----------------------------------------------
        public override void Dealloc()
        {
            base.Dealloc();
        }
		
		protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            FillTitle();
            CreateAndFillMatchList();

            // Mandatory events are extracted into this array and started only after the recap has
            // been filled.
            LifeEvents.LifeEvent [] events;

            LifeEvents.LifeEventsManager.Instance.ExtractEventFrom(StaticConf.LifeEvents.ExtractorId.Mandatory, out events);
            LifeEvents.LifeEventsManager.Instance.BeginEvents(events);
        }

		protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
		}

        //-----------------------------------------------
        protected override void RegisterMenuContentId()
        {
            if( contentIdName == string.Empty )
            {
                contentIdName = "PageEndDayRecapGameContent";
            }

            contentId = contentIdName.GetHashCode();
        }
		//-----------------------------------------------
		private void OnSecondButton(GameObject sender)
		{
            // The click sound plays before the game mode exits.
            GameFXManager.Instance.PlayButtonClick();

			GameModes.ZenmeLorGameModeLauncher.Instance.ExitMode();
        }
	}
}
