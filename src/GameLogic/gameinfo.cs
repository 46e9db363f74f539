/*
 * Static access point to the main player's data for credits, gold, money, energy, XP, consumables
 * and items. The static constructor caches the data manager and its main player, and hooks
 * OnMainPlayerChange so the cache follows player switches. Members that read the cached player
 * expect one to be set; only CanAddCredit and AddCredits, and the helpers that go through
 * AddCredits, return or skip when it is null. Stat changes follow one pattern: read Stats, change
 * the value, then write it back through ApplyData.
 */
using System;
using FootballManagement;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Attention is a static class to not used inside unity methods (start and awake)
    /// </summary>
    
    public static class GameInfo
    {
        private static ManagementDataManager dataManager;
        private static Player mainPlayer;
        public const int GOLD_PER_CREDIT = 2;
    
        private const int MATCH_CREDIT_PRICE = 1;
        /// <summary>
        /// Upper bound of the credit range; each credit update here clamps to 0..10.
        /// </summary>
        private const int MAX_ALLOWED_CREDITS = 10;
        private const float MAX_ENERGY = 100;

        static GameInfo()
        {
            dataManager = ManagementDataManager.GetInstance();
            SetMainPlayer();
            Subscribe();
        }

        /// <summary>
        /// Calling this runs the static constructor if it has not run yet, since C# runs it before
        /// the first access to any static member.
        /// </summary>
        public static void Init() { }

        public static void SetMainPlayer()
        {
            // Also serves as the OnMainPlayerChange handler, so the cache is refreshed whenever
            // the manager switches players.
            mainPlayer = dataManager.MainPlayer;
        }

        public static int PlayerID
        {
            get { return mainPlayer.Data.HashCode; }
        }

        public static bool CanPlaySinglePlayer()
        {
            return HasCredits(); ;
        }

        public static bool CanPlayOnline()
        {
            return true;
        }


        public static bool CanRemoveCredits
        {
            // False while the player owns the InfiniteCredits item, so
            // RemoveStatOnPlaySinglePlayer then leaves credits untouched; reads the manager's main
            // player, not the cached one.
            get { return !ManagementDataManager.GetInstance().MainPlayer.Data.HasItem(StaticConf.Management.PlayerItemsIds.InfiniteCredits); }
        }

        public static void RemoveStatOnPlaySinglePlayer()
        {
            if (CanRemoveCredits)
            {
                RemoveCredit();
            }
        }

        #region Credits
        public static bool HasCredits()
        {
            return mainPlayer.Data.Stats.credits > 0;
        }

        private static void ZeroCredits()
        {
            PlayerStats stats = mainPlayer.Data.Stats;
            stats.credits = 0;
            mainPlayer.Data.ApplyData(stats);
        }

        private static void RemoveCredit()
        {
            // Plays the effect before the stat change; the decrement is clamped, so 0 credits stay
            // at 0.
            GameFXManager.Instance.Play("removeCredit");

            PlayerStats stats = mainPlayer.Data.Stats;
            stats.credits--;
            stats.credits = Mathf.Clamp(stats.credits,0,MAX_ALLOWED_CREDITS);
            mainPlayer.Data.ApplyData(stats);
        }

        public static bool CanAddCredit()
        {
            // With no main player, this reports that nothing can be added.
            if(mainPlayer == null)
            {
                return false;
            }

            return mainPlayer.Data.Stats.credits < MAX_ALLOWED_CREDITS;
        }
        public static void AddCredits(int credits)
        {
            if (mainPlayer != null)
            {
                PlayerStats stats = mainPlayer.Data.Stats;
                stats.credits += credits;
                stats.credits = Mathf.Clamp(stats.credits, 0, MAX_ALLOWED_CREDITS);
                mainPlayer.Data.ApplyData(stats);
                // Reaching the cap stops the CREDITS timer. Example: 9 credits plus 3 gives 12,
                // clamped to 10, so the timer stops. A null main player makes the whole call a
                // no-op.
                if (!CanAddCredit())
                {
                    GameTimerHUB.Instance.StopTimer(GameTimerComponentsInfo.ComponentsID.CREDITS);
                }
            }
        }

        public static void AddAllCredits()
        {
            GameFXManager.Instance.Play("energyBarFull2");
            // Adding the full maximum lets the clamp land on the cap from any count of 0 or more,
            // and that also stops the credit timer.
            AddCredits(MAX_ALLOWED_CREDITS);
        }

        public static void AddCredit()
        {
            AddCredits(MATCH_CREDIT_PRICE);
        }
        #endregion

        #region Gold
        public static bool HasGold()
        {
            return mainPlayer.Data.Stats.gold > 0;
        }

        public static bool HasGold(int price)
        {
            return mainPlayer.Data.Stats.gold >= price;
        }

        public static int GetGold()
        {
           return mainPlayer.Data.Stats.gold;
        }
        #endregion

        #region money
        public static bool HasMoney()
        {
            return mainPlayer.Data.Stats.money > 0;
        }

        public static bool HasMoney(int price)
        {
            return mainPlayer.Data.Stats.money >= price;
        }

        public static int GetMoney()
        {
            return mainPlayer.Data.Stats.money;
        }
        #endregion

        /// <summary>
        /// True when the gold covers one credit at GOLD_PER_CREDIT, which is 2.
        /// </summary>
        public static bool HasGoldForBuyCredit()
        {
            return mainPlayer.Data.Stats.gold >= GOLD_PER_CREDIT;
        }

        public static void AddMoney(int num)
        {
            // A zero amount skips both the modifier and the full save; AddGolds below saves even
            // for zero.
            if (num != 0)
            {
                mainPlayer.Data.ApplyMoneyModifier(num);
                SaveManager.SaveAll();
            }

        }
        public static void AddGolds(int num)
        {
            mainPlayer.Data.ApplyGoldModifier(num);
            SaveManager.SaveAll();
        }

        public static void AddMoney(int num, string productId, string transactionId )
        {
            // The purchase is completed only when the stat rose by exactly |num| or sits at
            // 99999999; for example, 500 plus 100 reading back as 600 passes. Only then is the
            // amount recorded with LoadingSavingCheck, saved, the ad-disabler flag set, the
            // purchase consumed and a backup started; otherwise only the modifier has been
            // applied.
            int original = mainPlayer.Data.Stats.money;
            mainPlayer.Data.ApplyMoneyModifier(num);
            int actual = mainPlayer.Data.Stats.money;

            //Devido ao cap money maximo, offline pode fazer a compra e não receber o dinheiro, e por causa disso ele fica com o dinheiro anterior + dinheiro do produto.
            if (actual == original + Mathf.Abs(num) || actual == 99999999)
            {
                LoadingSavingCheck.GetInstance().AddMoney(num);

                SaveManager.SaveAll();
                InMobiWrapper.Instance.HasPurchasedAdvDisabler = true;
                InAppPurchaseObserverAndroid.GetInstance().ConsumePurchase(productId, transactionId);
                 LoadingSavingCheck.GetInstance().AsynchBackupSavedData(SaveManager.CurrentSaveSubSlotPath(), SaveManager.Backupper, null, false);
            }
        }
        public static void AddGolds(int num, string productId, string transactionId)
        {
            // Applies the same completion check as the money overload, but to gold.
            int original = mainPlayer.Data.Stats.gold;
            mainPlayer.Data.ApplyGoldModifier(num);
            int actual = mainPlayer.Data.Stats.gold;

            //Devido ao cap money maximo, offline pode fazer a compra e não receber o dinheiro, e por causa disso ele fica com o dinheiro anterior + dinheiro do produto.
            if (actual == original + Mathf.Abs(num) || actual == 99999999)
            {
                LoadingSavingCheck.GetInstance().AddGold(num);

                SaveManager.SaveAll();
                InMobiWrapper.Instance.HasPurchasedAdvDisabler = true;
                InAppPurchaseObserverAndroid.GetInstance().ConsumePurchase(productId, transactionId);
                LoadingSavingCheck.GetInstance().AsynchBackupSavedData(SaveManager.CurrentSaveSubSlotPath(), SaveManager.Backupper, null, false); 
            }
        }

        public static void RemoveGolds(int num)
        {
            mainPlayer.Data.ApplyGoldModifier(-num);
        }
        public static void RemoveMoney(int num)
        {
            mainPlayer.Data.ApplyMoneyModifier(-num);
        }

        public static bool CanAddMoney(int money)
        {
            // True when the sum stays at or below 99999999; for example, 99999990 plus 9 is
            // allowed, but plus 10 is not.
            return mainPlayer.Data.Stats.money + money > 99999999 ? false : true;
        }
        public static bool CanAddGolds(int golds)
        {
            return mainPlayer.Data.Stats.gold + golds > 99999999 ? false : true;
        }

        public static void AddXP(int xp)
        {
            // Negative XP is treated as 0, so this never lowers XP.
            int validXp = Mathf.Max(0, xp);
            mainPlayer.Data.ApplyXpModifier(validXp);
        }

        public static int PlayerXP
        {
            get { return mainPlayer.Data.Stats.xp; }
        }

        public static int PlayerLevel
        {
            get { return mainPlayer.Data.Stats.Level; }
        }

        public static float PlayerEnergy
        {
            get { return mainPlayer.Data.Stats.energy; }
        }

        public static bool HasEnergy()
        {
            return mainPlayer.Data.Stats.energy > 0 ? true : false;
        }

        public static bool UseConsumable(int id)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            ConsumableData  consumable = dataManager.GetConsumableById(id);
            PlayerConsumable? playerConsumable = dataManager.MainPlayer.Data.GetConsumable(consumable);
            // Success only means the player has an entry for this consumable. The type decides the
            // effect, and a type other than the three listed returns true without consuming
            // anything.
            bool successToConsume = playerConsumable.HasValue;

            if (successToConsume)
            {
                if (consumable.Type == ConsumableType.Drink)
                {
                    // id.GetHashCode() on an int is the int itself. One unit is used, then its
                    // Efficacy is added as energy, capped by AddEnergy.
                    dataManager.MainPlayer.Data.ConsumeConsumable(ConsumableType.Drink, id.GetHashCode(), 1);
                    AddEnergy(consumable.Efficacy);
                }
                else if (consumable.Type == ConsumableType.Medikit)
                {
                    dataManager.MainPlayer.Data.ConsumeConsumable(ConsumableType.Medikit, id.GetHashCode(), 1);
                    UseMedikit();
                }
                else if (consumable.Type == ConsumableType.Ticket)
                {
                    // Tickets are only used up here; no other stat changes.
                    dataManager.MainPlayer.Data.ConsumeConsumable(ConsumableType.Ticket, id.GetHashCode(), 1);
                }
            }

            return successToConsume;
        }

        public static ConsumableData GetConsumable(int id)
        {
            return ManagementDataManager.GetInstance().GetConsumableById(id);
        }

        public static int GetNumConsumable(ConsumableData consumableData)
        {
            PlayerConsumable? playerConsumable = mainPlayer.Data.GetConsumable(consumableData);
            // Reports 0 when the player has no entry for this consumable.
            return playerConsumable.HasValue ? playerConsumable.Value.numOwned : 0;
        }

        public static void RemoveEnergy(float energy)
        {
            PlayerStats stats = mainPlayer.Data.Stats;
            float earned = stats.energy - energy;
            // Floors at 0; for example, 30 energy minus 50 stores 0.
            stats.energy = earned > 0 ? earned : 0;
            mainPlayer.Data.ApplyData(stats);
        }

        public static void AddEnergy(float energy)
        {
            PlayerStats stats = mainPlayer.Data.Stats;
            float earned = mainPlayer.Data.Stats.energy + energy;
            // Caps at MAX_ENERGY; for example, 80 plus 30 stores 100.
            earned = earned > MAX_ENERGY ? MAX_ENERGY : earned;
            stats.energy = earned;
            mainPlayer.Data.ApplyData(stats);
        }

        public static bool CanAddEnergy()
        {
            return mainPlayer.Data.Stats.energy < MAX_ENERGY;
        }

        public static bool CanUseMedikit()
        {
            // Needs an injury and no ice spray effect already active.
            return mainPlayer.Data.Stats.injuryLevel > 0 && !mainPlayer.Data.Effects.iceSpray;
        }

        private static void UseMedikit()
        {
            PlayerEffects effect = mainPlayer.Data.Effects;
            effect.iceSpray = true;
            mainPlayer.Data.ApplyData(effect);

            PlayerStats stats = mainPlayer.Data.Stats;
            stats.injuryLevel--;
            mainPlayer.Data.ApplyData(stats);
        }

        public static bool HasItem(int itemId)
        {
            return mainPlayer.Data.HasItem(itemId);
        }

        public static bool HasConsumable(int itemId)
        {
            return mainPlayer.Data.GetConsumable(itemId) != null;
        }

        public static void AddItem(int itemId)
        {
            mainPlayer.Data.AddItem(itemId);
        }

        public static void AddConsumable(ConsumableData consumableData, int num)
        {
            mainPlayer.Data.AddConsumable(consumableData, num);
        }

        public static void AddEquipConsumable(ConsumableData consumableData)
        {
            AddConsumable(consumableData, 1);
            // Adds one unit first, so the consumable being equipped is owned.
            mainPlayer.Data.EquipConsumable(consumableData);
        }

        public static void EquipConsumable(ConsumableData consumableData)
        {
            mainPlayer.Data.EquipConsumable(consumableData);
        }

        public static ConsumableData GetCurrentEquipped(ConsumableType type)
        {
            PlayerConsumable? playerConsumableOwned = mainPlayer.Data.GetEquippedConsumable(type);
            ConsumableData consumableData = null;
            // Stays null when nothing of that type is equipped.
            if (playerConsumableOwned.HasValue)
            {
                consumableData = ManagementDataManager.GetInstance().GetConsumableById(playerConsumableOwned.Value.id);
            }
            return consumableData;
        }

        static void Subscribe()
        {
            ManagementDataManager.GetInstance().OnMainPlayerChange += SetMainPlayer;
        }

    }
}
