/*
 * Pre-match page. During initialization it registers its indicator with the tutorial commentary
 * event, if that event exists. On activation it starts the mandatory life events. The play button
 * whistles, clicks and runs the start command injected through SetMatchStartCommand.
 */
using UnityEngine;

namespace UIMenu
{
    public class PageMatchStartContent : IMenuContent
    {
        GameCommand startMatchCommand;

        [SerializeField]
        Transform indicatorTransf;

        //-----------------------------------------------
        public void SetMatchStartCommand(GameCommand startCmd)
        {
            startMatchCommand = startCmd;
        }
        //-----------------------------------------------
        protected override void InternalInitialize()
        {
            base.InternalInitialize();

            // The cast yields null if the event is missing or of another type, and registration is
            // then skipped.
            LifeEvents.EventTutorialCommentary eventCommentary = LifeEvents.LifeEventsManager.Instance.GetEventById("EventTutorialCommentary") as LifeEvents.EventTutorialCommentary;
            if (eventCommentary != null)
            {
                LifeEvents.IndicatorInfo indicatorInfo = new LifeEvents.IndicatorInfo(indicatorTransf);

                // Attaches indicatorTransf to the tutorial's Play page slot.
                eventCommentary.AddOrReplaceIndicator(indicatorInfo, LifeEvents.EventTutorialCommentary.PageIdx.Play);
            }
        }
		//-----------------------------------------------
		protected override void InternalActivate()
		{
			gameObject.SetActive( true );

            LifeEvents.LifeEvent[] events;

            // Mandatory events are extracted and begun on every activation.
            LifeEvents.LifeEventsManager.Instance.ExtractEventFrom(StaticConf.LifeEvents.ExtractorId.Mandatory, out events);
            LifeEvents.LifeEventsManager.Instance.BeginEvents(events);
		}
		//-----------------------------------------------
		protected override void InternalDeactivate()
		{
			gameObject.SetActive( false );
		}
        //-----------------------------------------------
        protected override void RegisterMenuContentId()
        {
            if( contentIdName == string.Empty )
            {
                contentIdName = "PageMatchStartContent";
            }

            contentId = contentIdName.GetHashCode();
        }
		//-----------------------------------------------
		private void OnPlay( GameObject sender )
		{
            // Until a start command has been set, pressing play does nothing: no whistle, no
            // sound.
            if (startMatchCommand != null)
            {
                StadiumAmbienceManager.Instance.PlayWhistle();
                GameFXManager.Instance.Play("playClick");
                startMatchCommand.Execute();
            }
		}
		//-----------------------------------------------
    }
}
