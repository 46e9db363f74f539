using UnityEngine;

namespace FootballManagement
{
	/// <summary>
	/// Compares a player's football skills with what a match asks of him. The requirement follows
	/// the strength of the opposing team: its overall skill (0..1) scaled to the players' skill
	/// range. A skill at or above the requirement is adequate, one within a fifth below it is
	/// not quite adequate, anything lower is inadequate.
	/// </summary>
	public static class AdequacyEvaluator
	{
		public const int MaxPlayerSkill = 65;
		public const float NotQuiteAdequateRatio = 0.8f;

		public static SkillsAdequacy Evaluate(Player player, Match match)
		{
			Team opponent = match.TeamPlayerNotPlaysIn(player);
			int requirement = Mathf.RoundToInt(opponent.SkillsModifiedByLeagueAndTempMods.Overall * MaxPlayerSkill);
			FootballSkillsData skills = player.Data.FootballSkills;

			SkillsAdequacy result = new SkillsAdequacy();
			result.power = Evaluate(skills.power, requirement);
			result.control = Evaluate(skills.control, requirement);
			result.technique = Evaluate(skills.technique, requirement);
			result.endurance = Evaluate(skills.endurance, requirement);
			result.vision = Evaluate(skills.vision, requirement);
			int average = Mathf.RoundToInt((skills.power + skills.control + skills.technique + skills.endurance + skills.vision) / 5f);
			result.total = Evaluate(average, requirement);

			// The skill furthest below the requirement; none when every skill is adequate.
			result.mostInadequateSkill = null;
			int worstDelta = 0;
			CheckWorst(result.power, PlayerData.PlayerFootballSkill.Power, ref worstDelta, ref result.mostInadequateSkill);
			CheckWorst(result.control, PlayerData.PlayerFootballSkill.Control, ref worstDelta, ref result.mostInadequateSkill);
			CheckWorst(result.technique, PlayerData.PlayerFootballSkill.Technique, ref worstDelta, ref result.mostInadequateSkill);
			CheckWorst(result.endurance, PlayerData.PlayerFootballSkill.Endurance, ref worstDelta, ref result.mostInadequateSkill);
			CheckWorst(result.vision, PlayerData.PlayerFootballSkill.Vision, ref worstDelta, ref result.mostInadequateSkill);
			return result;
		}

		private static SkillAdequacyData Evaluate(int skill, int requirement)
		{
			SkillAdequacyData data = new SkillAdequacyData();
			data.skill = skill;
			data.requirement = requirement;
			if (skill >= requirement)
			{
				data.adequacy = SkillAdequacy.Adequate;
			}
			else if (skill >= requirement * NotQuiteAdequateRatio)
			{
				data.adequacy = SkillAdequacy.NotQuiteAdequate;
			}
			else
			{
				data.adequacy = SkillAdequacy.Inadequate;
			}
			return data;
		}

		private static void CheckWorst(SkillAdequacyData data, PlayerData.PlayerFootballSkill skill, ref int worstDelta, ref PlayerData.PlayerFootballSkill? worstSkill)
		{
			if (data.DeltaPoints < worstDelta)
			{
				worstDelta = data.DeltaPoints;
				worstSkill = skill;
			}
		}
	}
}
