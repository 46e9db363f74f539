/*
 * Creates, checks, re-dates and removes friendly matches for the player's club or national team
 * against a randomly drawn opponent. GenerateFriendlyMatch refuses while any FriendlyKnockout
 * instance is not Completed. It picks the own side and the opponent by
 * FriendlyMatchAdversaryPriority, builds a FriendlyKnockout instance from the latest template,
 * registers it and stores one open match in a new group of its first phase. Opponents are drawn
 * with UnityEngine.Random: from the same league for clubs, from another country's national team
 * for national sides, and from an equal-division league abroad for other team types.
 * FriendlyMatchIsCompatible checks an existing match, UpdateFriendlyMatch moves it to the current
 * calendar time, and the scheduling methods drop pending matches and rebuild the schedule when
 * something changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FootballManagement;

namespace FootballManagement
{
	public static class FriendlyMatchGeneration
	{
		/// <summary>
		/// Own side, stored as the home team, paired with the drawn opponent, stored as the away
		/// team.
		/// </summary>
		public class MatchTeams
		{
			public Team ownTeam;
			public Team adversaryTeam;

			public MatchTeams(Team ownTeam, Team adversaryTeam)
			{
				this.ownTeam = ownTeam;
				this.adversaryTeam = adversaryTeam;
			}
		}

		/// <summary>
		/// Selects which of the player's teams a friendly is built for.
		/// </summary>
		public enum FriendlyMatchAdversaryPriority
		{
			Club = 1,
			National = 2,
		}

#region Team and adversary

		/// <summary>
		/// Returns true at the first FriendlyKnockout instance that is not Completed and false for
		/// an empty list, so a new friendly waits until earlier ones are completed or deleted.
		/// </summary>
		private static bool FriendlyMatchIsScheudled(Player player)
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			
			List<CompetitionInstanceData> competitions = manager.GetCompetitionInstances(StaticConf.Management.CompetitionsIds.FriendlyKnockout);

			for (int i = 0; i < competitions.Count; ++i)
			{
				var competitionInstance = competitions[i];
				
				if (competitionInstance.Status != CompetitionStatus.Completed)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns null while a friendly instance is still open or when the player has neither a
		/// club nor a national team. Otherwise it returns a Match whose data is also stored in the
		/// new instance.
		/// </summary>
		public static Match GenerateFriendlyMatch(Player player, FriendlyMatchAdversaryPriority priority)
		{
			if (FriendlyMatchIsScheudled(player))
			{
				return null;
			}

			MatchTeams matchTeams = PickFriendlyMatchTeamAndAdversary(player, priority);
			
			if(matchTeams == null)
			{
				return null;
			}
			
			ManagementDataManager manager = ManagementDataManager.GetInstance ();
			
			// One empty phase entry is made per template phase. The template needs at least one
			// phase, since phase 0 receives the match.
			CompetitionData freeFriendlyCompetition = manager.GetCompetitionByIdLatestVersion(StaticConf.Management.CompetitionsIds.FriendlyKnockout);
			
			CompetitionInstanceData.CompetitionInstanceDataInfo savedCompetitionData;
			
			savedCompetitionData = new CompetitionInstanceData.CompetitionInstanceDataInfo();
			
			savedCompetitionData.competitionId = freeFriendlyCompetition.HashCode;
			
			// The instance id comes from the manager, based on the FriendlyKnockoutFullId prefix
			// followed by an underscore.
			string competitionInstanceFullId = manager.GetFirstFreeCompetitionIstanceFullId(StaticConf.Management.CompetitionsIds.FriendlyKnockoutFullId + "_");
			savedCompetitionData.id = competitionInstanceFullId;
			
			savedCompetitionData.year = manager.selectedGame.CurrentCalendarTime.year;
			savedCompetitionData.ranking = new List<TeamId>();
			savedCompetitionData.status = CompetitionStatus.Running;
			savedCompetitionData.simulation = CompetitionInstanceData.SimulationType.Complete;
			
			savedCompetitionData.phases = new List<CompetitionInstancePhaseData>();
			
			// Every phase starts Uninitialized with no groups; only phase 0 gets a group below.
			foreach(var phase in freeFriendlyCompetition.Phases)
			{
				CompetitionInstancePhaseData savedPhaseData;
				
				savedPhaseData = new CompetitionInstancePhaseData();
				
				savedPhaseData.status = CompetitionStatus.Uninitialized;
				savedPhaseData.groups = new List<CompetitionInstanceGroup>();
				
				savedCompetitionData.phases.Add(savedPhaseData);
			}

			// Registration in the saver and InitCompetition both run before the match group is
			// attached to phase 0.
			CompetitionInstanceData instanceData = new CompetitionInstanceData(savedCompetitionData, true);
			
			manager.competitionsInstancesSaver.Add(instanceData);
			
			manager.InitCompetition(instanceData);
			
			CompetitionInstancePhaseData firstPhaseData = savedCompetitionData.phases[0];
			
			CompetitionInstanceGroup instanceGroup;
			
			instanceGroup = new CompetitionInstanceGroup();

			List<MatchData> matches = new List<MatchData>();
			
			var matchData = new MatchData();
			
			matchData.homeTeamId = matchTeams.ownTeam.Data.CompleteId;
			matchData.awayTeamId = matchTeams.adversaryTeam.Data.CompleteId;
			matchData.leg = CompetitionLeg.First;
			matchData.penaltyGoalsHomeTeam = -1;
			matchData.penaltyGoalsAwayTeam = -1;
			matchData.calendarTime = manager.selectedGame.CurrentCalendarTime;
			matchData.open = true;
			matchData.leg = CompetitionLeg.First;

			Match match = new Match(matchData, instanceData, 1, 1, 1, 10);
			
			match.convocationCoachMode = ConvocationCoachMode.DontCheckCoachRelation;
			match.convocationEnergyMode = ConvocationEnergyMode.CheckEnergy;

			// The match is the sole entry of the sole group, which is the position
			// UpdateFriendlyMatch reads at groups[0].matches[0].
			matches.Add(matchData);
			
			instanceGroup.matches = matches;

			firstPhaseData.groups.Add(instanceGroup);

			// Storing the phase back keeps the list entry current whether the phase data is a
			// class or a struct.
			savedCompetitionData.phases[0] = firstPhaseData;

			return match;
		}

		/// <summary>
		/// A national away team needs the player to have a national team. If the player's club has
		/// type TeamType.Club, the club must be at home against a side from its own current league.
		/// Otherwise the player must have a club at home facing a side from another league and
		/// country, with the same division number and league type. Example: the club is in league L
		/// and the away side is also in L, giving true; an away side in any other league gives
		/// false.
		/// </summary>
		public static bool FriendlyMatchIsCompatible(Player player, Match match)
		{
			if(match.AwayTeam.Data.MacroType == TeamMacroType.National)
			{
				return player.NationalTeam != null;
			}
			
			if(player.Club != null && player.Club.Data.Type == TeamType.Club)
			{
				return match.AwayTeam.CurrentLeague.ID == player.Club.CurrentLeague.ID && match.HomeTeam == player.Club;
			}
			
			return (player.Club != null && match.AwayTeam.CurrentLeague.ID != player.Club.CurrentLeague.ID && match.HomeTeam == player.Club && player.Club.Country.Data.HashCode != match.AwayTeam.Country.Data.HashCode && player.Club.CurrentLeague.LeagueDivisionNumber == match.AwayTeam.CurrentLeague.LeagueDivisionNumber && player.Club.CurrentLeague.Type == match.AwayTeam.CurrentLeague.Type);
		}


        /// <summary>
        /// Precondition: the match's phase has a group with a match at index 0. Returns true only
        /// when the stored time differed from the current calendar time and was replaced.
        /// </summary>
        public static bool UpdateFriendlyMatch(Match match)
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance();

			bool updated = false;

			if(match.matchData.calendarTime != manager.selectedGame.CurrentCalendarTime)
            {
                CompetitionInstancePhaseData firstPhaseData = match.CompetitionInstancePhase;

                MatchData matchData = firstPhaseData.groups[0].matches[0];

                matchData.calendarTime = manager.selectedGame.CurrentCalendarTime;

                // The copy is written back to the list and match.matchData is set as well, so both
                // hold the new time whether MatchData is shared or copied.
                firstPhaseData.groups[0].matches[0] = matchData;

                match.matchData.calendarTime = manager.selectedGame.CurrentCalendarTime;

                updated = true;
            }

			return updated;
		}

		/// <summary>
		/// Returns null without a club; otherwise a random opponent drawn for the club.
		/// </summary>
		public static Team PickFriendlyMatchClubAdversary(Player player)
		{
			if(player.Club == null)
				return null;
			
			return PickFriendlyMatchAdversary(player.Club);
		}
		
		/// <summary>
		/// Returns null without a national team; otherwise a random opponent drawn for the national
		/// team.
		/// </summary>
		public static Team PickFriendlyMatchNationalAdversary(Player player)
		{
			if(player.NationalTeam == null)
				return null;
			
			return PickFriendlyMatchAdversary(player.NationalTeam);
		}

		/// <summary>
		/// Returns null only when the player has neither team. Priority Club, or a missing national
		/// team, selects the club; otherwise the national team is used. Example: priority National
		/// with NationalTeam null gives the club and a same-league opponent.
		/// </summary>
		public static MatchTeams PickFriendlyMatchTeamAndAdversary(Player player, FriendlyMatchAdversaryPriority priority)
		{
			if(player.Club == null && player.NationalTeam == null)
			{
				return null;
			}
		
			if(priority == FriendlyMatchAdversaryPriority.Club || player.NationalTeam == null)
			{
				return new MatchTeams(player.Club, PickFriendlyMatchAdversary(player.Club));
			}
			else
				return new MatchTeams(player.NationalTeam, PickFriendlyMatchAdversary(player.NationalTeam));
		}
		
		/// <summary>
		/// Unlike PickFriendlyMatchTeamAndAdversary, Club priority falls back to the national team
		/// when the club is null. Example: priority Club, no club and a national team gives a
		/// national opponent.
		/// </summary>
		public static Team PickFriendlyMatchAdversary(Player player, FriendlyMatchAdversaryPriority priority)
		{
			// Returns null if the player has neither a club nor a national team.
			if(player.Club == null && player.NationalTeam == null)
			{
				return null;
			}
			
			if((priority == FriendlyMatchAdversaryPriority.Club && player.Club != null) || player.NationalTeam == null)
			{
				return PickFriendlyMatchAdversary(player.Club);
			}
			else
				return PickFriendlyMatchAdversary(player.NationalTeam);
		}

		public static Team PickFriendlyMatchAdversary(Team team)
		{
			Team adversaryTeam;
			
			// A club faces another club from its own current league.
			if (team.Data.Type == TeamType.Club)
			{
				adversaryTeam = PickFriendlyMatchAdversaryExcluding(team.CurrentLeague, team);
			}
			else if(team.Data.Type == TeamType.National)
			{
				// All national teams are loaded before a country other than the team's own is
				// drawn. That country's national team becomes the opponent.
				DataScopeTracker.Instance.LoadAllNationals();
				
				Country country = ManagementDataManager.GetInstance().RandomCountryExcluding(team.Country);
				
				adversaryTeam = country.NationalTeam;
			}
			else
			{
				// For other team types, a country other than the team's own is drawn. It must have
				// leagues with the same division number and league type in the current
				// competitions version. One of those leagues is then drawn, and any club in it.
				DataScopeTracker.Instance.LoadAllNationals();
				
				Country country = ManagementDataManager.GetInstance().RandomCountryExcludingAndWithLeaguesInDivision(team.Country, team.CurrentLeague.LeagueDivisionNumber, team.CurrentLeague.Type, ManagementDataManager.GetInstance().selectedGame.CurrentYearCompetitionsVersion);
				
				List<CompetitionData> competitionsInDivision = ManagementDataManager.GetInstance().GetLeaguesByCountryDivisionNumber(country, team.CurrentLeague.LeagueDivisionNumber, team.CurrentLeague.Type, ManagementDataManager.GetInstance().selectedGame.CurrentYearCompetitionsVersion);
				
				// Range with int arguments excludes the upper bound, so the index runs from 0 to
				// Count - 1. An empty list would leave index 0 out of range.
				int adversaryCompetition = UnityEngine.Random.Range(0, competitionsInDivision.Count);
				
				CompetitionData competition = competitionsInDivision[adversaryCompetition];
				
				adversaryTeam = PickFriendlyMatchAdversary(competition);
			}
			
			return adversaryTeam;
		}
		
		/// <summary>
		/// Picks any club of the league for the current calendar year, uniformly. Nothing is
		/// excluded because its caller draws the league from another country.
		/// </summary>
		private static Team PickFriendlyMatchAdversary(CompetitionData competition)
		{
			List<Team> clubsInLeague = ManagementDataManager.GetInstance().GetClubsInLeague(competition.HashCode, ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime.year);

			int rivalClubIndex = UnityEngine.Random.Range(0, clubsInLeague.Count);
			return clubsInLeague[rivalClubIndex];
		}
		
		/// <summary>
		/// List.Remove drops the first occurrence of the team, if it is present. Example: a league
		/// of 20 clubs leaves 19 and an index from 0 to 18, while a league holding only the
		/// excluded team leaves none to pick.
		/// </summary>
		private static Team PickFriendlyMatchAdversaryExcluding(CompetitionData competition, Team teamToExclude)
		{
			List<Team> clubsInLeague = ManagementDataManager.GetInstance().GetClubsInLeague(competition.HashCode, ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime.year);
			
			clubsInLeague.Remove(teamToExclude);
			
			int rivalClubIndex = UnityEngine.Random.Range(0, clubsInLeague.Count);
			return clubsInLeague[rivalClubIndex];
		}

#endregion
		
#region Scheduling
		
		/// <summary>
		/// Rebuilds the schedule only when MatchPlayer reports that a friendly was unscheduled.
		/// Human players' matches are prepared first, then Scheduler schedules competitions and
		/// matches.
		/// </summary>
		public static void DeactivateFriendlyMatch()
		{
			if(MatchPlayer.GetInstance().UnscheduleFriendlyMatch())
			{
				MatchPlayer.GetInstance().PrepareForPlayHumanPlayersMatches();
				
				Scheduler.Instance.ScheduleCompetitionsAndMatches();
			}
		}

		/// <summary>
		/// Removes each FriendlyKnockout instance whose status is not Completed and counts the
		/// removals.
		/// </summary>
		public static void DeleteIncompleteFriendlyMatches()
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			
			List<CompetitionInstanceData> competitions = manager.GetCompetitionInstances(StaticConf.Management.CompetitionsIds.FriendlyKnockout);
			
			int count = 0;
			
			for(int i = 0; i < competitions.Count; ++i)
			{
				var competitionInstance = competitions[i];

				if(competitionInstance.Status != CompetitionStatus.Completed)
				{
					manager.RemoveCompetitionInstance(competitionInstance);
					
					count++;
				}
			}
			
			// We only generate matches if we removed some incompleted instance
			if(count > 0)
			{
				MatchPlayer.GetInstance().PrepareForPlayHumanPlayersMatches();
				
				Scheduler.Instance.ScheduleCompetitionsAndMatches();
			}
		}
#endregion
	}
}
