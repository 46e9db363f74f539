/*
 * Holds four team skill ratings plus MaxValue; DbToSimConverter writes Attack, Midfield, Defense
 * and Overall but never MaxValue.
 */
using UnityEngine;

namespace MatchDataConverter
{
    public class FootballTeamSkillData
    {
        public float MaxValue;
        public float Attack;
        public float Midfield;
        public float Defense;
        public float Overall;
    }
}
