/*
 * Serializable bundle of a player's numeric stats. Level, progress through the level and xp still
 * needed are recomputed from xp on each read via PlayerStatsUtils, so only xp is stored for them.
 */
using System;
using UnityEngine;

namespace FootballManagement
{
    [Serializable]
    public struct PlayerStats
    {
        public int xp;
        public int age;
        public int money;
        public int gold;
        public int happiness;
        public float sponsorsRelation;
        public float girlfriendRelation;
        public float energy;
        public int credits;
        public int injuryLevel;

        public int Level { get { return PlayerStatsUtils.LevelByXp(xp); } }
        public float XpPerc { get { return PlayerStatsUtils.NextLevelPercentage(xp); } }
        public float XpAmountToNextLevel { get { return PlayerStatsUtils.XpAmountToNextLevel(xp); } }
    }
}
