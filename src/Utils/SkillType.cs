/*
 * Skills are numbered 0 to 9 with UNDEFINED at -1, in an order unlike Skill.Name's, so never map
 * between them by position.
 */
using StaticConf;

namespace Utils
{
		public enum SkillType {
				UNDEFINED = -1,
				POWER = 0,
				CONTROL = 1,
				TECHNIQUE = 2,
				ENDURANCE = 3,
				VISION = 4,
				POWER_FEAT = 5,
				CONTROL_FEAT = 6,
				TECHNIQUE_FEAT = 7,
				ENDURANCE_FEAT = 8,
                VISION_FEAT = 9
		};
}
