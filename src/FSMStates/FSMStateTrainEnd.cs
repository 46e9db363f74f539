/*
 * Ends a training session by starting any available story and tutorial-plugin life events, and
 * shows the end-of-training menus only after all of them complete. If neither source has events,
 * the menus are shown at once. EndTraining is public and shows the in-game background followed by
 * the training-end configuration.
 */
using FootballManagement;
using LifeEvents;
using UIMenu;
using static StaticConf.Game;

namespace FSMStates
{
    public sealed class FSMStateTrainEnd : FSMState
	{
		/// <summary>
		/// Reset to zero at the start of each ShowEvents, then set to the number of events begun in
		/// that call. For example, 2 story events plus 1 tutorial event give 3.
		/// </summary>
		private int pendingEventsCount;

		private FSMStateTrainEnd() : base("train_end")
		{
		}
		
		public static FSMState Create()
		{
			return new FSMStateTrainEnd();
		}

		public override void OnEnteringState()
		{
            UIController.Menu.ShowContentsAndHideAll(new int[] { "NavBarContentSharedBg".GetHashCode() });
		}

        public override void OnEnteredState()
        {
            ShowEvents();
        }

        private void ShowEvents()
        {
			pendingEventsCount = 0;
            
			
			LifeEvent[] availableEvents = null;
			if(LifeEventsManager.Instance.ExtractEventFrom(StaticConf.LifeEvents.ExtractorId.Story, out availableEvents) == LifeEventsError.Available)
			{
				pendingEventsCount += availableEvents.Length;
				LifeEventsManager.Instance.BeginEvents(availableEvents);      
			}
			
			
			LifeEvent[] availableTutorialEvents = null;
			if( LifeEventsManager.Instance.ExtractEventFrom(StaticConf.LifeEvents.ExtractorId.PluginTutorial, out availableTutorialEvents) == LifeEventsError.Available)
			{
				pendingEventsCount += availableTutorialEvents.Length;
				LifeEventsManager.Instance.BeginEvents(availableTutorialEvents);  
			}
			     
			// The handler removes itself once every pending event has completed, then training ends.
			if(pendingEventsCount > 0)
			{
                LifeEventsManager.Instance.OnLifeEventCompleted += HandleOnLifeEventCompleted;				
			}
			else
			{
				EndTraining();
			}
        }

        /// <summary>
        /// Each completion decrements the count. With 3 pending, the first two calls return early,
        /// and the third unsubscribes and ends training.
        /// </summary>
        private void HandleOnLifeEventCompleted (LifeEvent lifeEvent, LifeEventChoice choice)
        {
			pendingEventsCount--;
			if(pendingEventsCount > 0)
			{
				return;
			}
			LifeEventsManager.Instance.OnLifeEventCompleted -= HandleOnLifeEventCompleted;
			EndTraining();            
        }

        public void EndTraining()
        {
			UIController.Menu.ShowContents(new int[] { "InGameBackgroundMenuContent".GetHashCode() });
            int[] confEndTraining = MenuConfiguratorId.ConfTrainingEnd;
			UIController.Menu.ShowContents(confEndTraining);
        }

		public override void OnLeavingState()
		{   
		}
    }

}
