/*
 * Level-up result: levels, gold change, modified skills and new purchasable items.
 */
using System.Collections.Generic;

namespace FootballManagement
{
    public struct NewLevelConsequences
    {
        public int oldLevel;
        public int newLevel;
        public int goldModifier;
        /// <summary>
        /// Copies of this struct share this dictionary and the list below.
        /// </summary>
        public Dictionary<PlayerData.PlayerFootballSkill, int> skillsModified;
        public List<PlayerItemData> newPurchaseableItems;
    }
}
