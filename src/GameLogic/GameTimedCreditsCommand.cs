/*
 * Refills credits over time. Each full timer cycle grants one credit and restarts the timer while
 * the cap allows it. On load it credits the whole cycles that passed while the app was away and
 * sets the time left in the current cycle.
 */
using System;
using GameLogic;
using UnityEngine;

namespace GameLogic
{
    public class GameTimedCreditsCommand : GameTimedCommand
    {
        public GameTimedCreditsCommand()
            : base()
        {

        }

        public override void ExecuteTimeFinished(GameTimerConfig.Info info)
        {
            GameInfo.AddCredits(1);


            if (CheckStartTimerCondition())
            {
                GameTimerHUB.Instance.ResetTimer(info.Id);
            }
            else
            {
                GameTimerHUB.Instance.StopTimer(info.Id);
            }


        }


        public override void ExecuteLoadFinished(GameTimerConfig.Info info)
        {
            GameTimedComponent energyHUB = GameTimerHUB.Instance.GetGameTimedComponent(info.Id);

            float value = info.ValLoaded;

            if (value > 0)
            {
                // Turns remaining time into time elapsed since the cycle began: seconds away plus
                // the part of the cycle already used before saving. Example: InitTime 900, 300
                // saved and 2000 away gives 2000 + 600 = 2600, so 2 credits are earned and the
                // time becomes 3 × 900 − 2600 = 100.
                value = CalcElapsedTime(value, energyHUB.InitTime);
            }
            int earnedCredits = (int)(value / energyHUB.InitTime);

            GameInfo.AddCredits(earnedCredits);

            if (CheckStartTimerCondition())
            {
                energyHUB.CurrentTime = (earnedCredits + 1) * energyHUB.InitTime - value;
                GameTimerHUB.Instance.StartTimer(info.Id);
            }
            else
            {
                energyHUB.ResetInitTime();
            }
        }








        public override void ExecuteUpdateSecond(GameTimerConfig.Info info)
        {
        }


        float CalcElapsedTime(float val, float initTime)
        {
            return (float)GetDateDifference().TotalSeconds + (initTime - val);
        }

        private System.TimeSpan GetDateDifference()
        {
            System.DateTime currentTime = System.DateTime.Now;

            System.DateTime savedDate = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("savedDate")));

            return currentTime.Subtract(savedDate);
        }


        bool CheckStartTimerCondition()
        {
            return GameInfo.CanAddCredit();
        }
    }
}
