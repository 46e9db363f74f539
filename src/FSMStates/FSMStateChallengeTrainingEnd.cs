/*
 * Closes a challenge training. On entry only the shared nav bar background is shown. Once entered,
 * the state starts any Story and PluginTutorial life events and waits for all of them to complete;
 * EndChallenge then restores the in-game menus and re-enables the stadium goals.
 * pendingEventsCount is the state shared between ShowEvents and the completion handler.
 */
using UnityEngine;
using LifeEvents;
using StaticConf;

namespace FSMStates
{
    public sealed class FSMStateChallengeTrainingEnd : FSMState
    {
        /// <summary>
        /// Number of started events not yet reported complete; reset at each ShowEvents call.
        /// </summary>
        private int pendingEventsCount;

        private FSMStateChallengeTrainingEnd() : base("challengeTraining_end")
        {
        }

        public static FSMState Create()
        {
            return new FSMStateChallengeTrainingEnd();
        }

        public override void OnEnteringState()
        {
            UIController.Menu.ShowContentsAndHideAll(new int[] {"NavBarContentSharedBg".GetHashCode()});
        }

        /**
        * EntryPoint: trigget eventi Endchallengetraining 
        */
        public override void OnEnteredState()
        {
            ShowEvents();
        }

        void ShowEvents()
        {
            pendingEventsCount = 0;

            LifeEvent[] endChallengeTrainingEvents = null;
            if (LifeEventsManager.Instance.ExtractEventFrom(StaticConf.LifeEvents.ExtractorId.Story, out endChallengeTrainingEvents) == StaticConf.LifeEvents.LifeEventsManager.Status.Success)
            {
                // For example, 2 Story events and 1 tutorial event give a count of 3, and
                // EndChallenge runs on the third completion.
                pendingEventsCount += endChallengeTrainingEvents.Length;
                LifeEventsManager.Instance.BeginEvents(endChallengeTrainingEvents);
            }

            LifeEvent[] lifeEvents = null;
            if (LifeEventsManager.Instance.ExtractEventFrom(StaticConf.LifeEvents.ExtractorId.PluginTutorial, out lifeEvents) == StaticConf.LifeEvents.LifeEventsManager.Status.Success)
            {
                pendingEventsCount += lifeEvents.Length;
                LifeEventsManager.Instance.BeginEvents(lifeEvents);
            }

            // With no events, the challenge ends at once without subscribing.
            if (pendingEventsCount > 0)
            {
                LifeEventsManager.Instance.OnLifeEventCompleted += HandleOnLifeEventCompleted;
            }
            else
            {
                EndChallenge();
            }
        }

        private void HandleOnLifeEventCompleted(LifeEvent lifeEvent, LifeEventChoice choice)
        {
            // The handler removes itself, so EndChallenge runs once, after every started event has
            // reported completion.
            pendingEventsCount--;
            // Any completion raised while subscribed is counted, whichever event it belongs to.
            if (pendingEventsCount > 0)
            {
                return;
            }
            LifeEventsManager.Instance.OnLifeEventCompleted -= HandleOnLifeEventCompleted;
            EndChallenge();
        }

        /**
         * Exit point: chiusura training
         */
        public void EndChallenge()
        {
            // Shows the in-game background and then the daily event game layout, without hiding
            // what is already shown.
            UIController.Menu.ShowContents(new int[] {"InGameBackgroundMenuContent".GetHashCode()});

            int[] content = Game.MenuConfiguratorId.ConfDailyEventGame;
            UIController.Menu.ShowContents(content);

            // Ripristino goal
            UnityEngine.GameObject stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
            GoalMaintainer goalMaintainer = stadium.GetComponent<GoalMaintainer>();
            // Goals are re-enabled only if the stadium carries a GoalMaintainer; the stadium is
            // released either way.
            if (goalMaintainer != null)
            {
                goalMaintainer.SetGoalsEnabled(true);
            }
            MatchResourcesManager.Instance.ReleaseObject(stadium);
        }

        public override void OnLeavingState()
        {
        }
    }
}
