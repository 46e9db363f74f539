using UnityEngine;
using System.Collections.Generic;

namespace FootballManagement
{
	public class PromotionsAndRelegations
	{
		public PromotionsAndRelegations()
		{
		}

		/// <summary>
		/// Relegates the last numRelegations teams of every group, taking one team per group for
		/// each rank before moving to the next rank up.
		/// </summary>
		public static void MoveRoundRobinWorstTeamsToLeague(List<CompetitionInstanceGroup> groups, int numRelegations, List<CompetitionData> leagues)
		{
			ManagementDataManager mngData    = ManagementDataManager.GetInstance();
			
			// initialize for each destination league the progressive counter for the number of promorions for that league
			
			List<int> numClubsForEachLeague = new List<int>();
			// Counters start from clubs already sent to each league this season, so several calls
			// in a row keep spreading clubs evenly.
			for (int j = 0; j < leagues.Count; j++)
			{
				numClubsForEachLeague.Add(mngData.GetClubsPromotedOrRelegatedToLeague(leagues[j].HashCode).Count);
			}
			
			for (int i = 0; i < numRelegations; i++ )
			{
				for (int k = 0; k < groups.Count; k++ ) // group is the league instance
				{
					// find the league we would like to send the team into: the one with the fewest clubs so far
					int maxIndex = ListExtensions.IndexOfMin(numClubsForEachLeague);
					
					CompetitionData destinationLeagueRef = leagues[maxIndex];
					numClubsForEachLeague[maxIndex]++;
					
					// i = 0 takes the last ranked team, i = 1 the one above it; the ranking must
					// hold at least numRelegations entries.
					TeamId teamId = groups[k].ranking[groups[k].ranking.Count-1-i].teamId;
					Team t = mngData.GetTeamById(teamId, TeamNotFoundReaction.LoadTeamsAsset);
					// Both the source and destination league player assets are marked dirty, since
					// the team leaves one and joins the other.
					DataScopeTracker.Instance.SetPlayersAssetDirty(t.CurrentLeagueId);
					// The move takes effect for next year's calendar, not the current one.
					t.Data.ApplyData(mngData.selectedGame.CurrentCalendarTime.year+1, destinationLeagueRef.HashCode, TeamData.ChangeLeagueType.Relegated);
					DataScopeTracker.Instance.SetPlayersAssetDirty(destinationLeagueRef.HashCode);
				}
			}
		}


		public static void MoveRoundRobinBestTeamsToLeague(List<CompetitionInstanceGroup> groups, int numPromotions, List<CompetitionData> leagues)
		{

			// groupIdx is increased before first use, so with 3 groups the picks come from groups
			// 1, 2, 0, 1, ... and group 0 is visited last in each round.
			int groupIdx = 0;
			List<TeamId> teams = new List<TeamId>();
			for (int i = 0; i < numPromotions; i++ )
			{
				groupIdx++;
				groupIdx %= groups.Count;

				// Rank index goes up once every groups.Count picks: with 3 groups, i = 0..2 take
				// rank 0 and i = 3..5 take rank 1.
				int teamRankIdx = i/groups.Count;

				TeamId teamId = groups[groupIdx].ranking[teamRankIdx].teamId;
				teams.Add(teamId);
			}
			MoveBestTeamsToLeagues(teams, numPromotions, leagues);
		}


		public static void MoveDirectMatchesWinnerTeamsToLeague(List<CompetitionInstanceGroup> groups, List<CompetitionData> leagues)
		{
			List<TeamId> teams = new List<TeamId>();
			for (int k = 0; k < groups.Count; k++ ) // group is the league instance
			{
				teams.AddRange(groups[k].WinnersIds);
			}
			// All winners of all groups are promoted; their count sets the number of moves.
			MoveBestTeamsToLeagues(teams, teams.Count, leagues);
		}


		public static void OLDMoveRoundRobinBestTeamsToLeague(List<CompetitionInstanceGroup> groups, int numPromotions, List<CompetitionData> leagues)
		{
			ManagementDataManager mngData    = ManagementDataManager.GetInstance();
			
			// initialize for each destination league the progressive counter for the number of promorions for that league
			
			List<int> numClubsForEachLeague = new List<int>();
			for (int j = 0; j < leagues.Count; j++)
			{
				numClubsForEachLeague.Add(mngData.GetClubsPromotedOrRelegatedToLeague(leagues[j].HashCode).Count);
			}
			
			for (int i = 0; i < numPromotions; i++ )
			{
				for (int k = 0; k < groups.Count; k++ ) // group is the league instance
				{
					// find the league we would like to send the team into: the one with the fewest clubs so far
					int maxIndex = ListExtensions.IndexOfMin(numClubsForEachLeague);
					
					CompetitionData destinationLeagueRef = leagues[maxIndex];
					numClubsForEachLeague[maxIndex]++;
					
					TeamId teamId = groups[k].ranking[i].teamId;
					Team t = mngData.GetTeamById(teamId, TeamNotFoundReaction.LoadTeamsAsset);
					t.Data.ApplyData(mngData.selectedGame.CurrentCalendarTime.year+1, destinationLeagueRef.HashCode, TeamData.ChangeLeagueType.Promoted);
				}
			}
			
		}
		
		public static void OLDMoveDirectMatchesWinnerTeamsToLeague(List<CompetitionInstanceGroup> groups, List<CompetitionData> leagues)
		{
			ManagementDataManager mngData    = ManagementDataManager.GetInstance();
			
			// initialize for each destination league the progressive counter for the number of promorions for that league
			
			List<int> numClubsForEachLeague = new List<int>();
			for (int j = 0; j < leagues.Count; j++)
			{
				numClubsForEachLeague.Add(mngData.GetClubsPromotedOrRelegatedToLeague(leagues[j].HashCode).Count);
			}
			
			for (int k = 0; k < groups.Count; k++ ) // group is the league instance
			{
				for (int winnerIdx = 0; winnerIdx < groups[k].WinnersIds.Count; winnerIdx++)
				{
					// find the league we would like to send the team into: the one with the fewest clubs so far
					int maxIndex = ListExtensions.IndexOfMin(numClubsForEachLeague);
					
					CompetitionData destinationLeagueRef = leagues[maxIndex];
					numClubsForEachLeague[maxIndex]++;
					
					TeamId teamId = groups[k].WinnersIds[winnerIdx];
					Team t = mngData.GetTeamById(teamId, TeamNotFoundReaction.LoadTeamsAsset);
					t.Data.ApplyData(mngData.selectedGame.CurrentCalendarTime.year+1, destinationLeagueRef.HashCode, TeamData.ChangeLeagueType.Promoted);
				}
			}
		}

		//--------------------------------------------------------------------------------
		public static void MoveBestTeamsToLeagues( List<TeamId> teams, int numPromotions, List<CompetitionData> leagues)
		{
			ManagementDataManager mngData    = ManagementDataManager.GetInstance();
			
			// initialize for each destination league the progressive counter for the number of promorions for that league
			
			List<int> numClubsForEachLeague = new List<int>();
			for (int j = 0; j < leagues.Count; j++)
			{
				numClubsForEachLeague.Add(mngData.GetClubsPromotedOrRelegatedToLeague(leagues[j].HashCode).Count);
			}
			
			// teams must hold at least numPromotions entries or indexing goes out of range.
			for (int i = 0; i < numPromotions; i++ )
			{
				TeamId teamId = teams[i];
				Team t = mngData.GetTeamById(teamId, TeamNotFoundReaction.LoadTeamsAsset);
					
				// find the league we would like to send the team into: the one with the fewest clubs so far
				int maxIndex = ListExtensions.IndexOfMin(numClubsForEachLeague);
				
				CompetitionData destinationLeagueRef = leagues[maxIndex];
				numClubsForEachLeague[maxIndex]++;
				DataScopeTracker.Instance.SetPlayersAssetDirty(t.CurrentLeagueId);
				t.Data.ApplyData(mngData.selectedGame.CurrentCalendarTime.year+1, destinationLeagueRef.HashCode, TeamData.ChangeLeagueType.Promoted);
				DataScopeTracker.Instance.SetPlayersAssetDirty(destinationLeagueRef.HashCode);
			}
		}

		public static void MoveWorstTeamsToLeague(List<TeamId> teams, int numRelegations, List<CompetitionData> leagues)
		{

			ManagementDataManager mngData    = ManagementDataManager.GetInstance();

			// initialize for each destination league the progressive counter for the number of promorions for that league
			
			List<int> numClubsForEachLeague = new List<int>();
			for (int j = 0; j < leagues.Count; j++)
			{
				numClubsForEachLeague.Add(mngData.GetClubsPromotedOrRelegatedToLeague(leagues[j].HashCode).Count);
			}
			
			for (int i = 0; i < numRelegations; i++ )

			{
				// find the league we would like to send the team into: the one with the fewest clubs so far
				int maxIndex = ListExtensions.IndexOfMin(numClubsForEachLeague);
				
				CompetitionData destinationLeagueRef = leagues[maxIndex];
				numClubsForEachLeague[maxIndex]++;
				
				TeamId teamId = teams[i];

				Team t = mngData.GetTeamById(teamId, TeamNotFoundReaction.LoadTeamsAsset);
				DataScopeTracker.Instance.SetPlayersAssetDirty(t.CurrentLeagueId);
				t.Data.ApplyData(mngData.selectedGame.CurrentCalendarTime.year+1, destinationLeagueRef.HashCode, TeamData.ChangeLeagueType.Relegated);
				DataScopeTracker.Instance.SetPlayersAssetDirty(destinationLeagueRef.HashCode);
			}
		}


		//--------------------------------------------------------------------------------
		public static void MoveDirectMatchesLooserTeamsToLeague(List<CompetitionInstanceGroup> groups, List<CompetitionData> leagues)
		{
			ManagementDataManager mngData    = ManagementDataManager.GetInstance();
			
			// initialize for each destination league the progressive counter for the number of promorions for that league
			
			List<int> numClubsForEachLeague = new List<int>();
			for (int j = 0; j < leagues.Count; j++)
			{
				numClubsForEachLeague.Add(mngData.GetClubsPromotedOrRelegatedToLeague(leagues[j].HashCode).Count);
			}
			
			for (int k = 0; k < groups.Count; k++ ) // group is the league instance
			{
				// Every loser of every group is relegated; groups are walked in order, so
				// destinations fill group by group.
				for (int looserIdx = 0; looserIdx < groups[k].LoosersIds.Count; looserIdx++)
				{
					// find the league we would like to send the team into: the one with the fewest clubs so far
					int maxIndex = ListExtensions.IndexOfMin(numClubsForEachLeague);
					
					CompetitionData destinationLeagueRef = leagues[maxIndex];
					numClubsForEachLeague[maxIndex]++;
					
					TeamId teamId = groups[k].LoosersIds[looserIdx];
					Team t = mngData.GetTeamById(teamId, TeamNotFoundReaction.LoadTeamsAsset);
					DataScopeTracker.Instance.SetPlayersAssetDirty(t.CurrentLeagueId);
					t.Data.ApplyData(mngData.selectedGame.CurrentCalendarTime.year+1, destinationLeagueRef.HashCode, TeamData.ChangeLeagueType.Relegated);
					DataScopeTracker.Instance.SetPlayersAssetDirty(destinationLeagueRef.HashCode);
				}
			}
		}

		//--------------------------------------------------------------------------------

		public static void QuickSimulationPromotionAndRelegation(CompetitionInstanceData competitionInstance)
		{
			UnityEngine.Debug.Log("QUICK PROMOTINS & RELEGATION FOR " + competitionInstance.ID);
			CompetitionData competition = competitionInstance.Competition;
			string leagueName = competition.Name + " (Y" + competitionInstance.Year.ToString() + ")";
			ManagementDataManager mngManager    = ManagementDataManager.GetInstance();
			int newLeagueYear = competitionInstance.Year + 1;
			
			// Only league style competitions move teams between divisions here; other types are
			// left untouched.
			if (competition.MacroType == CompetitionMacroType.League || competition.MacroType == CompetitionMacroType.LeaguePlayoffOrPlayout)
			{
				//PROMOTED TEAMS TO NEW LEAGUE
				if (competition.TotNumPromotion > 0)
				{
					UnityEngine.Debug.Log("PROMOTING " + competition.TotNumPromotion +" TEAMS FROM " + competitionInstance.ID);
					// Promotion goes to the division number one lower, e.g. division 2 promotes
					// into division 1.
					int DestinationDivisionNumber = (competition.LeagueDivisionNumber) - 1;
					List<CompetitionData> DestinationLeagues;
					// An explicit promotion country and division override the default of the same
					// country one division up.
					if (competition.PromotionLeagueCountry != string.Empty && competition.PromotionLeagueDivisionNumber != 0)
					{
						DestinationLeagues = mngManager.GetLeaguesByCountryDivisionNumber(competition.PromotionLeagueCountry.GetHashCode(), competition.PromotionLeagueDivisionNumber, competition.Type, newLeagueYear);
					}
					else
					{
						DestinationLeagues = mngManager.GetLeaguesByCountryDivisionNumber(competition.CountryId, DestinationDivisionNumber, competition.Type, newLeagueYear);
					}
					// The count passed is direct plus playoff promotions, not TotNumPromotion, so
					// PromotedTeams must hold at least that many entries.
					MoveBestTeamsToLeagues(competitionInstance.PromotedTeams, competition.NumDirectPromotion + competition.NumPlayoffPromotion, DestinationLeagues);
					FootballManagement.CompetitionPhaseOutcomes.IncreaseNumPromotionsAndRelegations(DestinationLeagues);
				}
				
				//RELEGATED TEAMS TO NEW LEAGUE
				if (competition.TotNumRelegation > 0)
				{
					UnityEngine.Debug.Log("RELEGATING " + competition.TotNumRelegation +" TEAMS FROM " + competitionInstance.ID);
					// Relegation always stays in the same country, one division number higher.
					int DestinationDivisionNumber = (competition.LeagueDivisionNumber) + 1;
					List<CompetitionData> DestinationLeagues = mngManager.GetLeaguesByCountryDivisionNumber( competition.CountryId, DestinationDivisionNumber, competition.Type, newLeagueYear);
					// All relegations counted by TotNumRelegation are moved here, so RelegatedTeams
					// must hold at least that many entries.
					MoveWorstTeamsToLeague(competitionInstance.RelegatedTeams, competition.TotNumRelegation, DestinationLeagues);
					FootballManagement.CompetitionPhaseOutcomes.IncreaseNumPromotionsAndRelegations(DestinationLeagues);
				}
			}
		}

	}
}
