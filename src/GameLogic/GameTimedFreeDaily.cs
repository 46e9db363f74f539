/*
 * Callbacks for the free daily timer. When it runs out, the timer is stopped, and if the state
 * machine is on the game menu a new challenge is generated. On load, the saved remaining time
 * minus the time spent away becomes the current time, floored at 0, without starting the timer.
 */
using System;
using Utils;
using GameLogic;
using UnityEngine;

namespace GameLogic
{
    public class GameTimedFreeDaily : GameTimedCommand
    {
        public GameTimedFreeDaily()
            : base()
        {

        }

        public override void ExecuteTimeFinished(GameTimerConfig.Info info)
        {
            GameTimerHUB.Instance.StopTimer(info.Id);
            if (FSM.Instance.CurrentStateHash == "game_menu".GetHashCode())
            {
                Challenge.ClearGenerateNew();
            }
        }


        public override void ExecuteLoadFinished(GameTimerConfig.Info info)
        {
            GameTimedComponent challengeHUB = GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.FREEDAILY);

            float nextTime = GetCurrentFreeDailyTime(info.ValLoaded);


            // Example: 100 seconds saved and 250 seconds away gives -150, which is stored as 0.
            challengeHUB.CurrentTime = nextTime > 0 ? nextTime : 0;

        }

        public override void ExecuteUpdateSecond(GameTimerConfig.Info info)
        {

        }

        private float GetCurrentFreeDailyTime(float savedTime)
        {
            TimeSpan diff = GetDateDifference();
            return savedTime - (float)diff.TotalSeconds;
        }

        private TimeSpan GetDateDifference()
        {
            DateTime currentTime = DateTime.Now;

            DateTime savedDate = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("savedDate")));

            return currentTime.Subtract(savedDate);
        }






    }
}
