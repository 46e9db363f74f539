/*
 * Handles the challenge timer's callbacks. When time runs out it stops the timer, and on load it
 * subtracts the real time spent away from the saved remaining time. The time away is measured from
 * the shared savedDate entry that GameTimedComponent writes on each PlayerPrefs save.
 */
using System;
using GameLogic;
using UnityEngine;

namespace GameLogic
{
    public class GameTimedChallenge : GameTimedCommand
    {
        public GameTimedChallenge()
            : base()
        {

        }

        public override void ExecuteTimeFinished(GameTimerConfig.Info info)
        {
            GameTimerHUB.Instance.StopTimer(info.Id);
        }


        public override void ExecuteLoadFinished(GameTimerConfig.Info info)
        {
            float challengeTime = 0;
            GameTimedComponent challengeHUB = GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.CHALLENGE);
            // Example: 30 seconds saved and 12 seconds away leaves 18, which becomes the current
            // time and restarts the timer; any result at or below zero sets the time to 0 without
            // starting it.
            challengeTime = GetCurrentChallengeTime(info.ValLoaded);

            if (challengeTime > 0)
            {
                 challengeHUB = GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.CHALLENGE);
                challengeHUB.CurrentTime = challengeTime;

                if (challengeTime > 0)
                {
                    GameTimerHUB.Instance.StartTimer(info.Id);
                }
            }
            else
            {
                challengeHUB.CurrentTime = 0;
            }
        }

        public override void ExecuteUpdateSecond(GameTimerConfig.Info info)
        {

        }

        private float GetCurrentChallengeTime(float savedTime)
        {
            TimeSpan diff = GetDateDifference();
            return savedTime - (float)diff.TotalSeconds;
        }

        private TimeSpan GetDateDifference()
        {
            DateTime currentTime = DateTime.Now;

            // savedDate holds DateTime.ToBinary as a string, so it is parsed back with ToInt64 and
            // FromBinary.
            DateTime savedDate = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("savedDate")));

            return currentTime.Subtract(savedDate);
        }






    }
}
