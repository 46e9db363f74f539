/*
 * Before a match starts, plays any available story life events, and only afterwards shows the
 * match-start page with its start command. If no events are available, the page is shown at once.
 * Leaving hides the start page and the in-game inventory button.
 */
using FootballManagement;
using LifeEvents;
using UIMenu;
using static StaticConf.Game;

namespace FSMStates
{

    public sealed class FSMStateMatchStart : FSMState
    {
        /// <summary>
        /// Static, so one value is shared by all instances. It is read when StartMatch runs, not
        /// when the state is entered.
        /// </summary>
        public static GameCommand startCommand;

        private FSMStateMatchStart() : base("match_start")
        {
        }

        public static FSMState Create()
        {
            return new FSMStateMatchStart();
        }

        public override void OnEnteringState()
        {
        }

        public override void OnEnteredState()
        {
            ShowEvents();
        }

        private void ShowEvents()
        {
            LifeEvent[] availableEvents = null;
            if(LifeEventsManager.Instance.ExtractEventFrom(StaticConf.LifeEvents.ExtractorId.Story, out availableEvents) == LifeEventsError.Available)
            {
                LifeEventsManager.Instance.OnLifeEventCompleted += HandleOnLifeEventCompleted;
                LifeEventsManager.Instance.BeginEvents(availableEvents);      
            }
            else
            {
				StartMatch();
            }            
        }

        /// <summary>
        /// Unsubscribes on the first completion, so the start page appears after one completed
        /// event even when several were begun.
        /// </summary>
        private void HandleOnLifeEventCompleted (LifeEvent lifeEvent, LifeEventChoice choice)
        {
            LifeEventsManager.Instance.OnLifeEventCompleted -= HandleOnLifeEventCompleted;

            StartMatch();
        }

        private void StartMatch()
        {
            PageMatchStartContent pageMatchStartContent = UIController.Menu.GetMenuContent<PageMatchStartContent>("PageMatchStartContent".GetHashCode());
            pageMatchStartContent.SetMatchStartCommand(startCommand);
            UIController.Menu.ShowContentsAndHideAll(MenuConfiguratorId.ConfMatchStart);
        }

        public override void OnLeavingState()
        {
            UIController.Menu.HideContents(new int[] { "PageMatchStartContent".GetHashCode(),
                                                       "UIInventoryButtonInGameContent".GetHashCode()
                                                      });
        }
    }

}
