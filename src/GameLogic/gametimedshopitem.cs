/*
 * Callbacks for a shop item purchase timer: on expiry it stops the timer and removes its id from
 * the hub, while the load and per-second handlers do nothing.
 */
using GameLogic;

namespace GameLogic
{
    public class GameTimedShopItem : GameTimedCommand
    {
        public GameTimedShopItem()
            : base()
        {

        }

        public override void ExecuteTimeFinished(GameTimerConfig.Info info)
        {
            GameTimerHUB.Instance.StopTimer(info.Id);
            GameTimerHUB.Instance.UnSubscribe(info.Id);
        }


        public override void ExecuteLoadFinished(GameTimerConfig.Info info)
        {

        }

        public override void ExecuteUpdateSecond(GameTimerConfig.Info info)
        {

        }
    }
}
