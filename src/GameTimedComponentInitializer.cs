/*
 * Sets up the game's timers. Awake gives the hub the GameClock on the same GameObject and creates
 * the credits, challenge and free daily countdowns, each saved in PlayerPrefs under its own key.
 * Load creates one unsaved countdown for each shop item still being purchased. Each created
 * component registers itself with the hub, so no references are kept here.
 */
using FootballManagement;
using GameLogic;
using UnityEngine;

public class GameTimedComponentInitializer : MonoBehaviour
{
    void Awake()
    {
        this.enabled = false;

        GameTimerHUB.Instance.SetGameClock = gameObject.GetComponent<GameClock>();

        GameTimedCreditsCommand gtcc = new GameTimedCreditsCommand();
        GameTimedChallenge gtch = new GameTimedChallenge();
        GameTimedFreeDaily gtfd = new GameTimedFreeDaily();
        // Initial times are in seconds: 900 for credits, 30 for the challenge and 86400 for the
        // free daily timer. Each command object's three handlers become the config callbacks.
        GameTimedComponent.Create(new GameTimerConfig(GameTimerComponentsInfo.ComponentsID.CREDITS, "savedCurrentTime", 900f, gtcc.ExecuteTimeFinished, gtcc.ExecuteUpdateSecond, gtcc.ExecuteLoadFinished, GameTimerComponentsInfo.SAVE_TYPE.PLAYER_PREF));
        GameTimedComponent.Create(new GameTimerConfig(GameTimerComponentsInfo.ComponentsID.CHALLENGE, "savedCurrentChallengeTime", 30f, gtch.ExecuteTimeFinished, gtch.ExecuteUpdateSecond, gtch.ExecuteLoadFinished, GameTimerComponentsInfo.SAVE_TYPE.PLAYER_PREF));
        GameTimedComponent.Create(new GameTimerConfig(GameTimerComponentsInfo.ComponentsID.FREEDAILY, "savedCurrentFreeDailyTime", 86400f, gtfd.ExecuteTimeFinished, gtfd.ExecuteUpdateSecond, gtfd.ExecuteLoadFinished, GameTimerComponentsInfo.SAVE_TYPE.PLAYER_PREF)); 
    }


    public static void Load()
    {
        var list = ManagementDataManager.GetInstance().MainPlayer.Data.GetPurchasingItems();

        for (int i = 0; i < list.Count; i++)
        {
            PurchasedPlayerItem purchasedItem = list[i];
            // Skips finished items and ids whose timer is already running, so repeated calls do
            // not register a second timer for the same item.
            if (purchasedItem.IsPurchasing && purchasedItem.SecondsLeft > 0 && !GameTimerHUB.Instance.IsTimerRunning(purchasedItem.id))
            {
                GameTimedShopItem gtsi = new GameTimedShopItem();
                GameTimedComponent.Create(new GameTimerConfig(purchasedItem.id, null, purchasedItem.SecondsLeft, gtsi.ExecuteTimeFinished, GameTimerComponentsInfo.SAVE_TYPE.NONE));
                GameTimerHUB.Instance.StartTimer(purchasedItem.id);
            }
        }

    }



}
