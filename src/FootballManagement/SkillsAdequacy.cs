/*
 * Holds adequacy results for five football skills plus a total, each with an adequacy value, the
 * required points and the player's skill points. Callers can fetch a skill's entry by either a
 * SkillsAdequacyID or a PlayerFootballSkill.
 */
using System;

namespace FootballManagement {
	public struct SkillAdequacyData
    {
		public SkillAdequacy adequacy;
        public int requirement;
		public int skill;

		/// <summary>
		/// Example: skill 60 against requirement 75 gives -15; a negative value means the skill is
		/// below the requirement.
		/// </summary>
		public int DeltaPoints { get { return skill - requirement; } }
	}

	public class SkillsAdequacy 
	{
		public SkillAdequacyData power;
		public SkillAdequacyData control;
		public SkillAdequacyData technique;
		public SkillAdequacyData endurance;
		public SkillAdequacyData vision;
		public SkillAdequacyData total;

		/// <summary>
		/// Null when no skill has been marked.
		/// </summary>
		public Nullable<PlayerData.PlayerFootballSkill> mostInadequateSkill;

		public SkillsAdequacy()
		{
		}

		public SkillAdequacyData GetSkillAdequacy(SkillsAdequacyID id)
		{
			switch(id)
			{
				case SkillsAdequacyID.POWER:
					return power;

				case SkillsAdequacyID.CONTROL:
					return control;

				case SkillsAdequacyID.TECHNIQUE:
					return technique;

				case SkillsAdequacyID.ENDURANCE:
					return endurance;

				case SkillsAdequacyID.VISION:
					return vision;

				// Any unmatched id falls back to power; total cannot be reached through either
				// lookup.
				default:
					return power;
			}  
		}

		public SkillAdequacyData GetSkillAdequacy(PlayerData.PlayerFootballSkill skill)
		{
			switch(skill)
			{
				case PlayerData.PlayerFootballSkill.Power:
					return power;

				case PlayerData.PlayerFootballSkill.Control:
					return control;

				case PlayerData.PlayerFootballSkill.Technique:
					return technique;

				case PlayerData.PlayerFootballSkill.Endurance:
					return endurance;

				case PlayerData.PlayerFootballSkill.Vision:
					return vision;

				default:
					return power;
			}  
		}

		public PlayerData.PlayerFootballSkill? MostInadequateSkill { get { return mostInadequateSkill; } }
	}
}
