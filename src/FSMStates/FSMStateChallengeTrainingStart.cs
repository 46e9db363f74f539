/*
 * Starts a challenge training by running the command stored in the static startCommand before the
 * state is entered, then shows the shared nav bar background.
 */
using UnityEngine;

namespace FSMStates
{
    public sealed class FSMStateChallengeTrainingStart : FSMState
    {
        public static GameCommand startCommand;

        private FSMStateChallengeTrainingStart() : base("challengeTraining_start")
        {
        }

        public static FSMState Create()
        {
            return new FSMStateChallengeTrainingStart();
        }

        public override void OnEnteringState()
        {
        }

        public override void OnEnteredState()
        {
            StartMatch();
        }

        void StartMatch()
        {
            if (null != startCommand)
            {
                startCommand.Execute();
                // Cleared after running, so each assigned command executes at most once.
                startCommand = null;
            }

            UIController.Menu.ShowContents(new int[] {"NavBarContentSharedBg".GetHashCode()});
        }

        public override void OnLeavingState()
        {
        }
    }
}
