/*
 * Collects static helpers for match rewards, keeper tuning and general tools. Game turns a
 * player's match performance into a 0 to 10 rating and into experience points. It also derives
 * keeper skill from the overall rating and the attacking team's adequacy, and scales keeper skill
 * by shot distance for each field size. Tools finds named child transforms, draws weighted or
 * filtered random integers, and zeroes the characters after the first two of a number string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using FootballManagement;
using MathUtility;

namespace Utils
{
	public static class Game
	{
		private const float BASE_MATCH_SCORE = 5.0f;
		private const float MAX_ALLOWED_MATCH_SCORE = 10.0f;

        private static float goalFactor = 1.1f;
		private static float goalDistanceFactor = 0.03f;
		private static float assistFactor = 0.5f;
		private static float assistDistanceFactor = 0.02f;
		private static float tackleFactor = 0.10f;
		private static float passFactor = 0.10f;
		private static float passDistanceFactor = 0.01f;
		private static float failedActionFactor = -0.3f;
		private static float yellowCardFactor = -1f;
		private static float redCardFactor = -2f;
		private static float dribblingFactor = 0.2f;

        private static float angular = 0.55f;
        private static float constant = 0.32f;

        private static float maxOverallForSkill = 1f;
        private static float keeperSkillReduction = 0.1f;

        /// <summary>
        /// The local human's team is compared with the other team: a win adds 25, a draw 10 and a
        /// loss 0. With score 6, a win, one goal and no assist, finalXP = (30 + 25 + 15) / 100 =
        /// 0.7. At level 1 the factor is 1.04, so a 1000-XP level bar gives round(0.7 * 2 * 1000 *
        /// 1.04) = 1456.
        /// </summary>
        public static int GetMatchXP(MatchDataConverter.FootballMatchData matchData, MatchDataConverter.FootballPlayerMatchPerformance playerPerformance)
        {
            int playerLevel = matchData.GetLocalHumanTeam().GetLocalHumanPlayer().Level;

            float score = playerPerformance.score;
            // Clamped so that only the first goal and the first assist count toward XP.
            float goal = Mathf.Clamp01(playerPerformance.goal);
            float assist = Mathf.Clamp01(playerPerformance.assist);
            float matchResultFactor = 0;

            int homePoints = 0;
            int awayPoints = 0;

            if (matchData.Teams[matchData.HomeTeamIndex].HasLocalHumanPlayer)
            {
                homePoints = matchData.Teams[matchData.HomeTeamIndex].Performance.totalGoals;
                awayPoints = matchData.Teams[matchData.AwayTeamIndex].Performance.totalGoals;
            }
            else
            {
                homePoints = matchData.Teams[matchData.AwayTeamIndex].Performance.totalGoals;
                awayPoints = matchData.Teams[matchData.HomeTeamIndex].Performance.totalGoals;
            }

            if (homePoints > awayPoints)
            {
                matchResultFactor = 25.0f;
            }
            else if (homePoints == awayPoints)
            {
                matchResultFactor = MAX_ALLOWED_MATCH_SCORE;
            }

            float finalXP = (score * BASE_MATCH_SCORE + matchResultFactor + 15.0f * goal + MAX_ALLOWED_MATCH_SCORE * assist) / 100.0f;
            float maxXpBar = PlayerStatsUtils.NextLevelXp(playerLevel);
            float factor = (1.0f / playerLevel) + 0.04f;
            int xpGain = Mathf.RoundToInt(finalXP * 2.0f * maxXpBar * factor);

            return xpGain;
        }

        /// <summary>
        /// For example, rank 12.4 with factor 3 gives 37.
        /// </summary>
        public static int GetLeagueXP(float IFFHSRank, int leagueFactor)
        {
            return Mathf.RoundToInt(IFFHSRank * leagueFactor);
        }

		/// <summary>
		/// Starts from 5 and adds weighted counts and distances. One goal from 20 units and nothing
		/// else gives 5 + 1.1 + 0.6 = 6.7, before the skip factor, the 0 to 10 clamp and rounding.
		/// </summary>
		public static float GetMatchScore(MatchDataConverter.FootballPlayerMatchPerformance playerPerformance)
		{
			float goals = goalFactor * playerPerformance.goal + goalDistanceFactor * playerPerformance.totGoalDistance;
			float assists = assistFactor * playerPerformance.assist + assistDistanceFactor * playerPerformance.totAssistDistance;
			float passes = passFactor * playerPerformance.successfulPass + playerPerformance.totPassDistance * passDistanceFactor;
			float failed = failedActionFactor * playerPerformance.failedActions;
			float yellows = yellowCardFactor * playerPerformance.yellowCard;
			float reds = redCardFactor * playerPerformance.redCard;
			float tackles = playerPerformance.successfulTackle * tackleFactor;
			float dribblings = playerPerformance.successfulDribbling * dribblingFactor;
            // skipTime is the match minute of the skip (-1 when the match was not skipped), so a
            // skip at minute 0 removes 80% of the raw rating. For example, skipTime 9 gives a factor
            // of 0.8 * (1 - 0.2) = 0.64, keeping 36%. At 45 or more the factor is 0, so nothing is
            // removed.
            float skipTimeFactor = playerPerformance.skipTime >= 0f ? 0.8f * (1f - Mathf.Clamp01(playerPerformance.skipTime/45f)) : 0f;

            float result = (BASE_MATCH_SCORE + goals + assists + passes + failed + yellows + reds + tackles + dribblings) * (1f - skipTimeFactor);
            result = Mathf.Clamp(result, 0.0f, MAX_ALLOWED_MATCH_SCORE);

			return MathUtility.MathUtility.RoundTo(result, 1);
		}

        public static float GetGoalkeeperSkillLevel(float overAll)
        {
            // Needs a GameObject with a SoccerPlayingField registered under its id; entityTeam2
            // supplies worstSkill and skillAdequacy.
            SoccerPlayingField soccerPlayingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
            TeamInfo attackerTeam = soccerPlayingField.entityTeam2;

            float reductor = keeperSkillReduction;

            // A Power weakness raises the adequacy bonus tenfold: Inadequate adds 0.1 instead of
            // 0.01, and NotQuiteAdequate adds 0.07 instead of 0.007.
            if(attackerTeam.worstSkill != null && attackerTeam.worstSkill == PlayerData.PlayerFootballSkill.Power)
                reductor = 1f;
        
            float skillAdequacy = 0f;

            switch(attackerTeam.skillAdequacy)
            {
                case SkillAdequacy.NotQuiteAdequate:
                skillAdequacy = 0.07f * reductor;
                break;

                case SkillAdequacy.Inadequate:
                skillAdequacy = 0.1f * reductor;
                break;
            }

            // The result is linear in the clamped rating. Overall 0.8 gives 0.55 * 0.8 + 0.32 =
            // 0.76 before the bonus, and any input yields a value from 0.375 to 0.97.
            overAll = Mathf.Clamp(overAll, 0.1f, maxOverallForSkill);
            float level = angular * overAll + constant + skillAdequacy;
            return level;
        }

        /// <summary>
        /// The base class returns 0 for any input; subclasses set the distance bounds and a linear
        /// falloff.
        /// </summary>
        public class KeeperSkillByBallDistance
        {
            protected float minDistanceForShot;
            protected float maxDistanceForShot;

            public virtual float GetKeeperSkill(float ballDistance, float skill01)
            {
                return 0;
            }
        }
        
        public class KeeperSkillByBallDistanceOnSmallField : KeeperSkillByBallDistance 
        {
            public KeeperSkillByBallDistanceOnSmallField()
            {
                // The lower bound reuses the value 10. Shots from 10 to 22 units map to factors
                // from 1.1 down to 0.86, multiplied by skill01.
                minDistanceForShot = MAX_ALLOWED_MATCH_SCORE;
                maxDistanceForShot = 22f;
            }

            private float angular = -0.02f;
            private float constant = 1.3f;

            public override float GetKeeperSkill(float ballDistance, float skill01)
            {
                float distance = Mathf.Clamp(ballDistance, minDistanceForShot, maxDistanceForShot);
                return skill01 * (angular * distance + constant);
            }
        }

        public class KeeperSkillByBallDistanceOnRegularField : KeeperSkillByBallDistance 
        {
            public KeeperSkillByBallDistanceOnRegularField()
            {
                // Shots from 14 to 24 units map to factors from about 0.997 down to 0.802,
                // multiplied by skill01.
                minDistanceForShot = 14f;
                maxDistanceForShot = 24f;
            }

            private float angular = -0.0195f;
            private float constant = 1.27f;

            public override float GetKeeperSkill(float ballDistance, float skill01)
            {
                float distance = Mathf.Clamp(ballDistance, minDistanceForShot, maxDistanceForShot);
                return skill01 * (angular * distance + constant);
            }
        }
	}
	
    public static class Tools
    {
        /// <summary>
        /// Checks the parent first, then active descendants in GetComponentsInChildren order, and
        /// returns the first name match or null.
        /// </summary>
        public static Transform FindTransform(Transform parent, string name)
        {
            if (parent.name == name)
                return parent;
            Transform[] ts = parent.GetComponentsInChildren<Transform>();
            foreach(Transform t in ts)
                if (t.name == name) return t;
            return null;
        }

        /// <summary>
        /// Returns a number between 0 and steps
        /// using the weights contained in the weights array.
        /// </summary>
        public static int PickRandom(int steps, float[] weights)
        {
            // Only the first steps weights are summed, so weights must hold at least that many.
            // With weights 1 and 3 the total is 4; a draw of 2.5 passes 1, falls below 4 and
            // returns 1. The result is in 0 to steps - 1. A draw equal to the total, or all-zero
            // weights, finds no index and returns 0.
            float total = 0f;
            for (int i = 0; i < steps; ++i) total += weights[i];
            float val = Random.Range(0f, total);
            float sum = 0;
            int step = 0;
            bool found = false;
            int idx = 0;
            while (step < steps && !found)
            {
                sum += weights[step];
                if (val < sum) { idx = step; found = true; }
                step++;
            }
            return idx;
        }

        /// <summary>
        /// A max below min gives Enumerable.Range a negative count, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int RangeWithExclusion(int min, int max, List<int> exludeCollection)
        {
            HashSet<int> exclude = new HashSet<int>(exludeCollection);
            // Enumerable.Range takes a start and a count, so this covers min through max - 1.
            List<int> range = Enumerable.Range(min, max - min).Where(i => !exclude.Contains(i)).ToList();

            System.Random rnd = new System.Random();
            int index = rnd.Next(0, range.Count);

            // If every value is excluded, Random.Range(min, max) is used, and it can return an
            // excluded value. rnd.Next(0, 0) returns 0, so computing the index first does not
            // throw.
            if (range.Count > 0)
            {
                return range[index];
            }

            return Random.Range(min,max);
        }

        public static int RangeWithExclusion(int min, int max, int exludeValue)
        {
            return RangeWithExclusion(min, max, new List<int> { exludeValue });
        }

        /// <summary>
        /// Keeps the first two characters and turns the rest into '0': "4567" becomes 4500 and
        /// "-123" becomes -100. Text that fails to parse returns 0, and strings of two characters
        /// or fewer are parsed unchanged.
        /// </summary>
        public static int GetOnlyFirstTwoDigit(string number)
        {
            int result = 0;
            char[] clearNumber = number.ToCharArray();

            for (int i = 2; i < number.Length; i++)
                clearNumber[i] = '0';

            string parameter = new string(clearNumber);

            int.TryParse(parameter, out result);

            return result;
        }
    }
}
