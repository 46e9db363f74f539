/*
 * Converts both ways between SkillType and camelCase names. The ten mapped types survive a round
 * trip: GetType(GetName(SkillType.VISION_FEAT)) returns VISION_FEAT through "visionFeat". Any
 * other type becomes "undefined", which maps back to UNDEFINED.
 */
using UnityEngine;

namespace Utils {
	public static class Skill
	{
		public static string GetName( SkillType type ){
			
			var name = string.Empty;
			
			// Each base skill has a matching name with a "Feat" suffix, for example POWER to
			// "power" and POWER_FEAT to "powerFeat".
			switch( type ) {
			
			case SkillType.POWER:
				name = "power";
				break;
				
			case SkillType.CONTROL:
				name = "control";
				break;
				
			case SkillType.TECHNIQUE:
				name = "technique";
				break;
			
			case SkillType.ENDURANCE:
				name = "endurance";
				break;
			
			case SkillType.VISION:
				name = "vision";
				break;
				
			case SkillType.POWER_FEAT:
				name = "powerFeat";
				break;
				
			case SkillType.CONTROL_FEAT:
				name = "controlFeat";
				break;
				
			case SkillType.TECHNIQUE_FEAT:
				name = "techniqueFeat";
				break;
			
			case SkillType.ENDURANCE_FEAT:
				name = "enduranceFeat";
				break;
			
			case SkillType.VISION_FEAT:
				name = "visionFeat";
				break;
				
			default:
				name = "undefined";
			break;	
					
			}
			
			return name;
		}
		
		public static SkillType GetType( string name ){
			
			var type = SkillType.UNDEFINED;
			
			// Matching is case-sensitive: "Power" or a null name gives UNDEFINED.
			switch( name ) {
			
			case "power":
				type = SkillType.POWER;
				break;
				
			case "control":
				type = SkillType.CONTROL;
				break;
				
			case "technique":
				type = SkillType.TECHNIQUE;
				break;
			
			case "endurance":
				type = SkillType.ENDURANCE;
				break;
			
			case "vision":
				type = SkillType.VISION;
				break;
				
			case "powerFeat":
				type = SkillType.POWER_FEAT;
				break;
				
			case "controlFeat":
				type = SkillType.CONTROL_FEAT;
				break;
				
			case "techniqueFeat":
				type = SkillType.TECHNIQUE_FEAT;
				break;
			
			case "enduranceFeat":
				type = SkillType.ENDURANCE_FEAT;
				break;
			
			case "visionFeat":
				type = SkillType.VISION_FEAT;
				break;
				
			default:
				type = SkillType.UNDEFINED;
			break;	
					
			}
			
			return type;
		}
	}
}
