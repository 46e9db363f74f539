/*
 * Converts between ChallengeType values and their string names, and regenerates the main player's
 * challenge.
 */
using UnityEngine;

namespace Utils {
	public static class Challenge
	{
		public static void ClearGenerateNew() {
			// Does nothing when there is no main player or when its data is not initialised yet.
			if ( FootballManagement.ManagementDataManager.GetInstance().MainPlayer != null && FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.IsInitialized )
			{
				// The old challenge is cleared before a new one is generated.
				FootballManagement.ManagementDataManager.GetInstance().MainPlayer.ClearChallenge();
		      	FootballManagement.ManagementDataManager.GetInstance().MainPlayer.GenerateNewChallenge();
			}
		}
		
		public static string GetName( ChallengeType type ){
			
			var name = string.Empty;
			
			switch( type ) {
			
			case ChallengeType.TENPINCHALLENGE:
				name = "TenPinChallenge";
				break;
				
			case ChallengeType.BASKETCHALLENGE:
				name = "BasketChallenge";
				break;
				
			case ChallengeType.CROSSBARCHALLENGE:
				name = "CrossbarChallenge";
				break;
				
			default:
				// Unmapped types give "undefined", which GetType maps back to UNDEFINED.
				name = "undefined";
			break;	
					
			}
			
			return name;
		}
		
		public static ChallengeType GetType( string name ){
			
			var type = ChallengeType.UNDEFINED;
			
			// Matching is exact and case-sensitive. "basketchallenge" and a null name both fall to
			// the default and give UNDEFINED.
			switch( name ) {
			
			case "TenPinChallenge":
				type = ChallengeType.TENPINCHALLENGE;
				break;
				
			case "BasketChallenge":
				type = ChallengeType.BASKETCHALLENGE;
				break;
			
			case "CrossbarChallenge":
				type = ChallengeType.CROSSBARCHALLENGE;
				break;
			
			default:
				type = ChallengeType.UNDEFINED;
			break;	
					
			}
			
			return type;
		}
	}
}
