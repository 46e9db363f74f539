using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FootballManagement
{
	public class StadiumConfiguration {
		private string stadium;
		private string ambient;
		private int level;
		private int crowd;
		private string subschema;
		
		private Color teamColor;
		private Color opponentColor;

		public StadiumConfiguration(string stadium, string ambient, int level, int crowd, string subschema, Color teamColor, Color opponentColor) {
			this.stadium = stadium;
			this.ambient = ambient;
			this.level = level;
			this.crowd = crowd;
			this.subschema = subschema;

			this.teamColor = teamColor;
			this.opponentColor = opponentColor;
		}

		public string StadiumId {
			get { return stadium; }
		}

		public string AmbientId {
			get { return ambient; }
		}

		public int StadiumLevel {
			get { return level; }
		}

		public int CrowdDensity {
			get { return crowd; }
		}

		public string SubSchema {
			get { return subschema; }
		}
		
		public Color TeamColor {
			get { return teamColor; }
		}
		
		public Color OpponentColor {
			get { return opponentColor; }
		}
	} // End of class StadiumConfiguration

	// - Rain conditions: it's raining, and rainy graphics is more preferred than the selected one -
	public static class StadiumConfigurator {

		/// <summary>
		/// Static, so the setting carries over to every later configuration until it is set again.
		/// </summary>
		private static bool rainyWeatherEnabled = false;

		
		/// <summary>
		/// Enables rainy model of the stadium.
		/// </summary>
		public static bool RainyWeatherEnabled { set { rainyWeatherEnabled = value; } }
		
		/// <summary>
		/// Generates a configuration stadium per a selected match, that will be assigned dynamically into the stadium component. 
		/// This method select the path (model id / ambient id & crowd density) automatically.
		/// 
		/// Stadium algorithm assignation:
		/// 
		///  - League level 1: stadium level 3 and day ambient 
		///  - League level 2: stadium level 2 and day ambient 
		///  - League level 3 or lower: stadium level 1 and day ambient
		///  - Continental cup: stadium level 3 and night ambient
		///  
		///  - Crowd algorithm assignation (home team ranking):
		///  
		///  - Top third: 		crowd 3
		///  - Middle third: 	crowd 2
		///  - Bottom third:	crowd 1
		/// </summary>
		/// <returns>The stadium configuration.</returns>
		/// <param name="match">Selected match.</param>
		public static StadiumConfiguration GenerateStadiumConfiguration(Match match) {
			// Defaults used for league matches: shared stadium model and day ambient, with level
			// from the league level.
			string stadiumId = "New_Stadium";
			string ambientId = "DAY";
			
			int stadiumLevel = GetStadiumLevelByLeagueLevel(match.competition.Competition.Level);
			
			// The type checks run in order, so a later matching block overrides values set by an
			// earlier one.
			if (match.competition.Competition.Type == CompetitionType.ContinentalClubsCup) {
				stadiumLevel = 3;
				ambientId = "NIGHT";
			}
			
			if (match.competition.Competition.Type == CompetitionType.StreetLeague) {
				stadiumId = "Stadio_street";
				// Street league level 1 uses the street model; any other level uses the favelas
				// model.
				if (match.competition.Competition.Level != 1) { stadiumId = "Stadio_favelas"; }
				
				ambientId = GetDefaultAmbient(stadiumId);
			}
			
			if (match.competition.Competition.Type == CompetitionType.GlobalClubsCup || 
				match.competition.Competition.Type == CompetitionType.ContinentalNationsCup || 
				match.competition.Competition.Type == CompetitionType.GlobalNationsCup) {
				
				stadiumId = "Stadio_olimpico";
				ambientId = "DAY";
				stadiumLevel = 3;
			}
			
			if (match.competition.Competition.Type == CompetitionType.NationalClubsCup) {
				stadiumId = "Stadio_olimpico";
				ambientId = "DAY";
				// The level comes from the higher league level number of the two teams, which maps
				// to the smaller stadium.
				stadiumLevel = GetStadiumLevelByLeagueLevel(match.HomeTeam.CurrentLeague.Level, match.AwayTeam.CurrentLeague.Level);
			}
			
			// Crowd depends only on the home team: zone 1 gives 3, zone 2 gives 2, zone 3 gives 1.
			int crowd = GetCrowdDensityByRank(GetTeamRankZone(match.HomeTeam));

			// Rain replaces the ambient only when the chosen stadium offers a RAINY mode.
			ambientId = (rainyWeatherEnabled && IsAmbientAvailable(stadiumId, "RAINY")) ? "RAINY" : ambientId;
			
			return GenerateStadiumConfiguration(stadiumId, ambientId, stadiumLevel, crowd, PlayerManager.Instance.Shirt.GetCurrentTeamColor(), PlayerManager.Instance.Shirt.GetCurrentOpponentColor());
		}

		/// <summary>
		/// Generates a configuration stadium per a selected Scheduled Enhanced Training, that will be assigned dynamically into the stadium component. 
		/// This method select the path (model id / ambient id & crowd density) automatically.
		/// </summary>
		/// <returns>The stadium configuration.</returns>
		/// <param name="iData">Selected Enhanced Training data.</param>
		public static StadiumConfiguration GenerateStadiumConfiguration(ScheduledEnhancedTraining.ScheduledEnhancedTrainingData iData) {
			string stadiumId = "Stadio_indoor";
			int stadiumLevel = 1;
			int crowd = 1;

			string ambientId = GetDefaultAmbient(stadiumId);

			return GenerateStadiumConfiguration(stadiumId, ambientId, stadiumLevel, crowd, PlayerManager.Instance.Shirt.GetCurrentTeamColor(), PlayerManager.Instance.Shirt.GetCurrentOpponentColor());
		}
		
		//ScheduledChallengeTraining

		public static StadiumConfiguration GenerateStadiumConfiguration(ScheduledChallengeTraining.ScheduledChallengeTrainingData iData) {
			string stadiumId = "Stadio_indoor"; string ambientId = GetDefaultAmbient(stadiumId);
			if( iData.challengeType == Utils.ChallengeType.BASKETCHALLENGE)
			{
				stadiumId = "Stadio_favelas";
				// The ambient is set directly here, so if the stadium lacks it the final step
				// falls back to its first ambient mode.
				ambientId = "OTHER";
			}
			int stadiumLevel = 1;
			int crowd = 1;
			return GenerateStadiumConfiguration(stadiumId, ambientId, stadiumLevel, crowd, PlayerManager.Instance.Shirt.GetCurrentTeamColor(), PlayerManager.Instance.Shirt.GetCurrentOpponentColor());
		}

		public static StadiumConfiguration GenerateStadiumConfiguration(ScheduledTutorial.ScheduledTutorialData tutorialData) {
			string stadiumId = "Stadio_favelas";
			int stadiumLevel = 1;
			int crowd = 1;
			
			string ambientId = GetDefaultAmbient(stadiumId);
			
			return GenerateStadiumConfiguration(stadiumId, ambientId, stadiumLevel, crowd, PlayerManager.Instance.Shirt.GetCurrentTeamColor(), PlayerManager.Instance.Shirt.GetCurrentOpponentColor());
		}

		/// <summary>
		/// Generate a default stadium configuration per a given stadium and ambient ids.
		/// </summary>
		/// <returns>The stadium configuration.</returns>
		public static StadiumConfiguration GenerateStadiumConfiguration(string stadiumId, string ambientId) {
			return GenerateStadiumConfiguration(stadiumId, ambientId, 0, 0, Color.white, Color.white);
		}
		
		/// <summary>
		/// Generate a stadium configuration per a given stadium and ambient ids.
		/// </summary>
		/// <returns>The stadium configuration.</returns>
		public static StadiumConfiguration GenerateStadiumConfiguration(string stadiumId, string ambientId, int stadiumLevel, int crowdLevel, Color teamColor, Color opponentColor) {
			// The stadium id must exist among the saved stadiums; a missing id returns null and
			// the next lines dereference it.
			var stadiumData = GetStadiumById(stadiumId);
            
            // Level is capped at the stadium's own number of levels, e.g. requested 3 with 2
            // levels gives 2.
            int availableLevel = GetAvailableLevel(stadiumData, stadiumLevel);
            string availableAmbient = GetAvailableAmbient(stadiumData, ambientId, availableLevel);
            int crowdDesity = crowdLevel;
            string subschema = stadiumData.SubSchema;
            
            return new StadiumConfiguration(stadiumId, availableAmbient, availableLevel, crowdDesity, subschema, teamColor, opponentColor);
		}
		
		/// <summary>
		/// Gets the available ambient for a given stadium, by default the first in the mode list.
		/// </summary>
		/// <returns>The available ambient.</returns>
		/// <param name="stadiumData">Stadium Data.</param>
		/// <param name="requestedAmbientId">Requested ambient identifier.</param>
		/// <param name="requestedStadiumLevel">Requested stadium level.</param>
		static string GetAvailableAmbient(StadiumData stadiumData, string requestedAmbientId, int requestedStadiumLevel) {
			// AmbientModes must hold at least one entry; the first entry is the fallback when the
			// requested ambient is not offered.
			string defaultAmbient = stadiumData.AmbientModes[0];
			return (stadiumData.AmbientModes.Contains(requestedAmbientId)) ? requestedAmbientId : defaultAmbient;
		}
		
		/// <summary>
		/// Gets the available level for a given stadium, capped at the number of levels of the stadium.
		/// </summary>
		/// <returns>The available level.</returns>
		/// <param name="stadiumData">Stadium Data.</param>
		/// <param name="requestedLevel">Requested level.</param>
		static int GetAvailableLevel(StadiumData stadiumData, int requestedLevel) {
			return Mathf.Min(requestedLevel, stadiumData.NumLevels); 
		}
		
		/// <summary>
		/// Gets the stadium by a given id.
		/// </summary>
		/// <returns>The stadium.</returns>
		/// <param name="stadiumId">Stadium identifier.</param>
		static StadiumData GetStadiumById(string stadiumId) {
			ManagementDataManager mngManager = ManagementDataManager.GetInstance();
			List<StadiumData> stadiums = mngManager.stadiumsSaver.GetItems();
			
			for (int i = 0; i < stadiums.Count; i++) {
				if (stadiums[i].ID == stadiumId) {
					return stadiums[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets the stadium level by the highest of the given league levels.
		/// </summary>
		/// <returns>The stadium level.</returns>
		/// <param name="leagueLevels">League levels.</param>
		static int GetStadiumLevelByLeagueLevel(params int[] leagueLevels) {
			
			// Picks the largest league number, so a match of a level 1 team against a level 3 team
			// uses the level 3 mapping.
			int leagueLevel = leagueLevels[0];
			for(int i=0; i<leagueLevels.Length; i++)
			{
				if(leagueLevels[i] > leagueLevel)
				{
					leagueLevel = leagueLevels[i];
				}
			}
			
			// League level 1 maps to stadium 3, level 2 to 2, and level 3 or any other value to 1.
			switch (leagueLevel) {
			case 1:
				return 3;
				
			case 2:
				return 2;
				
			case 3:
				return 1;
				
			default:
				return 1;
			}
		}
		
		/// <summary>
		/// Gets the crowd density of a team by a given rank number.
		/// </summary>
		/// <returns>The density by rank.</returns>
		/// <param name="rank">Rank.</param>
		static int GetCrowdDensityByRank(int rank) {
			switch (rank) {
			case 1:
				return 3;
				
			case 2:
				return 2;
				
			default:
				return 1;
			}
		}
		
		/// <summary>
		/// Gets the default ambient by a given stadium id.
		/// </summary>
		/// <returns>The default ambient.</returns>
		/// <param name="stadiumId">Stadium identifier.</param>
		static string GetDefaultAmbient(string stadiumId) {
			StadiumData stadium = GetStadiumById(stadiumId);
			return stadium.AmbientModes[0];
		}
		
		/// <summary>
		/// Returns true the given ambient is available in a given stadium.
		/// </summary>
		/// <returns>The ambient available.</returns>
		/// <param name="stadiumId">Stadium identifier.</param>
		/// <param name="ambientId">Ambient identifier.</param>
		static bool IsAmbientAvailable(string stadiumId, string ambientId) {
			StadiumData stadium = GetStadiumById(stadiumId);
			return stadium.AmbientModes.Contains(ambientId);
		}
		
		/// <summary>
		/// Gets the team rank zone.
		/// </summary>
		/// <returns>The team rank zone.</returns>
		/// <param name="team">Team.</param>
		static int GetTeamRankZone(Team team) {
			if (team.Data.MacroType == TeamMacroType.Club)
			{
				// Integer division: 20 teams give thirdCount 6, so ranks 1-6 are zone 1, 7-12 zone
				// 2 and 13-20 zone 3.
				int thirdCount = team.CurrentLeague.NumTeams / 3;
                                  
				// Ranking 0 or below never counts as top or middle and falls to zone 3.
				if (team.CurrentLeagueRanking > 0 &&
				    team.CurrentLeagueRanking <= thirdCount) {
					return 1;
				}
				
				if (team.CurrentLeagueRanking > 0 &&
				    team.CurrentLeagueRanking <= thirdCount * 2) {
					return 2;
				}
				
				return 3;
			}
			else if (team.Data.MacroType == TeamMacroType.National) //national teams always have a big crowd
			{
				return 1;
			}
			else
			{
				return 3;
			}

			
		}

	} // End of class StadiumConfigurator
}
