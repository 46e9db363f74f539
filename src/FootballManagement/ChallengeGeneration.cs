/*
 * Creates, checks, re-dates and removes one-off challenge matches that pit the player's club
 * against a fixed challenge team. GenerateChallengeMatch refuses while any ChallengeKnockout
 * competition instance is not Completed. Otherwise it builds a new instance from the latest
 * ChallengeKnockout template, registers it with the data manager and stores a single open match in
 * a new group of its first phase. UpdateChallengeMatch later finds that stored match at group 0,
 * match 0 of its phase and moves it, along with the returned Match, to the current calendar time.
 * The scheduling methods unschedule or delete pending instances and, only when something changed,
 * ask MatchPlayer and then Scheduler to rebuild the schedule.
 */
using System;
using System.Collections.Generic;
using FootballManagement;


namespace FootballManagement
{
	public static class ChallengeGeneration
	{
		/// <summary>
		/// Pairs the side the player fields, which GenerateChallengeMatch stores as home, with its
		/// opponent, which is stored as away.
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
		
#region Team and adversary

		/// <summary>
		/// Returns true at the first ChallengeKnockout instance whose status is anything other than
		/// Completed, and false for an empty list. This keeps GenerateChallengeMatch from adding a
		/// second instance while one is still open.
		/// </summary>
		private static bool ChallengeMatchIsScheudled(Player player)
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			List<CompetitionInstanceData> competitions = manager.GetCompetitionInstances(StaticConf.Management.CompetitionsIds.ChallengeKnockout);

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
		/// Returns null when a challenge instance is still open or the player has no club.
		/// Otherwise it returns a Match whose MatchData is also stored inside the new competition
		/// instance.
		/// </summary>
		public static Match GenerateChallengeMatch(Player player)
		{
			if (ChallengeMatchIsScheudled(player))
			{
				return null;
			}

			MatchTeams matchTeams = PickChallengeMatchTeamAndAdversary(player);
			
			if(matchTeams == null)
			{
				return null;
			}
			
			ManagementDataManager manager = ManagementDataManager.GetInstance ();
			
			// The template's phase count decides how many phase entries the instance gets. There
			// must be at least one, because phase 0 receives the match further down.
			CompetitionData freeFriendlyCompetition = manager.GetCompetitionByIdLatestVersion(StaticConf.Management.CompetitionsIds.ChallengeKnockout);
			
			CompetitionInstanceData.CompetitionInstanceDataInfo savedCompetitionData;
			
			savedCompetitionData = new CompetitionInstanceData.CompetitionInstanceDataInfo();
			
			savedCompetitionData.competitionId = freeFriendlyCompetition.HashCode;
			
			// The manager supplies the instance id from the ChallengeKnockoutFullId prefix
			// followed by an underscore.
			string competitionInstanceFullId = manager.GetFirstFreeCompetitionIstanceFullId(StaticConf.Management.CompetitionsIds.ChallengeKnockoutFullId + "_");
			savedCompetitionData.id = competitionInstanceFullId;
			
			savedCompetitionData.year = manager.selectedGame.CurrentCalendarTime.year;
			savedCompetitionData.ranking = new List<TeamId>();
			savedCompetitionData.status = CompetitionStatus.Running;
			savedCompetitionData.simulation = CompetitionInstanceData.SimulationType.Complete;
			
			savedCompetitionData.phases = new List<CompetitionInstancePhaseData>();
			
			// Each template phase gets an empty, Uninitialized entry; only the first is filled
			// below.
			foreach(var phase in freeFriendlyCompetition.Phases)
			{
				CompetitionInstancePhaseData savedPhaseData;
				
				savedPhaseData = new CompetitionInstancePhaseData();
				
				savedPhaseData.status = CompetitionStatus.Uninitialized;
				savedPhaseData.groups = new List<CompetitionInstanceGroup>();
				
				savedCompetitionData.phases.Add(savedPhaseData);
			}

			// The instance is registered in the saver and initialised before its first phase is
			// given the match group.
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

			// The same match data becomes the only match of the only group, which is exactly where
			// UpdateChallengeMatch reads it back: groups[0].matches[0].
			matches.Add(matchData);
			
			instanceGroup.matches = matches;

			firstPhaseData.groups.Add(instanceGroup);

			// Writing the phase back keeps the list entry in step whether
			// CompetitionInstancePhaseData is a class or a struct.
			savedCompetitionData.phases[0] = firstPhaseData;

			return match;
		}

		/// <summary>
		/// A national away team makes the match fit only if the player has a national team.
		/// Otherwise it fits only when the player has no club or the club's data type is not
		/// TeamType.Club. Example: a club away side and a player whose club has type TeamType.Club
		/// gives false.
		/// </summary>
		public static bool ChallengeMatchIsCompatible(Player player, Match match)
		{
			if(match.AwayTeam.Data.MacroType == TeamMacroType.National)
			{
				return player.NationalTeam != null;
			}
			
			if(player.Club != null && player.Club.Data.Type == TeamType.Club)
			{
				return false;
			}
			
			return true;
		}

        /// <summary>
        /// Precondition: the match's phase holds at least one group with at least one match, as
        /// GenerateChallengeMatch creates it. Returns true only when the stored time differed from
        /// the current calendar time and both copies were moved to it.
        /// </summary>
        public static bool UpdateChallengeMatch(Match match)
        {
            ManagementDataManager manager = ManagementDataManager.GetInstance();

            bool updated = false;

            if(match.matchData.calendarTime != manager.selectedGame.CurrentCalendarTime)
            {
                CompetitionInstancePhaseData firstPhaseData = match.CompetitionInstancePhase;

                MatchData matchData = firstPhaseData.groups[0].matches[0];

                matchData.calendarTime = manager.selectedGame.CurrentCalendarTime;

                // The edited copy is written back into the list, and match.matchData gets the same
                // time, so both hold the new time whether MatchData is shared or copied by value.
                firstPhaseData.groups[0].matches[0] = matchData;

                match.matchData.calendarTime = manager.selectedGame.CurrentCalendarTime;

                updated = true;
            }

            return updated;
        }

		/// <summary>
		/// Returns null when the player has no club; this method builds the pairing from the club
		/// alone.
		/// </summary>
		public static MatchTeams PickChallengeMatchTeamAndAdversary(Player player)
		{
			if(player.Club == null)
			{
				return null;
			}
			
			return new MatchTeams(player.Club, PickChallengeMatchAdversary(player.Club));
		}

		/// <summary>
		/// Returns the team with StaticConf.Management.Team.ChallengeTeamId, passing
		/// TeamNotFoundReaction.LoadTeamsAsset as the reaction for a team that is not found.
		/// </summary>
		public static Team PickChallengeMatchAdversary(Team team)
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance();

			return manager.GetTeamById(StaticConf.Management.Team.ChallengeTeamId, TeamNotFoundReaction.LoadTeamsAsset);
		}

#endregion
		
#region Scheduling
		
		/// <summary>
		/// Rebuilds the schedule only when MatchPlayer reports that a challenge match was
		/// unscheduled. Human players' matches are prepared before Scheduler schedules competitions
		/// and matches.
		/// </summary>
		public static void DeactivateChallengeMatch()
		{
			if(MatchPlayer.GetInstance().UnscheduleChallengeMatch())
			{
				MatchPlayer.GetInstance().PrepareForPlayHumanPlayersMatches();
				
				Scheduler.Instance.ScheduleCompetitionsAndMatches();
			}
		}

		/// <summary>
		/// Removes each ChallengeKnockout instance whose status is not Completed and counts the
		/// removals.
		/// </summary>
		public static void DeleteIncompleteChallengeMatches()
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			
			List<CompetitionInstanceData> competitions = manager.GetCompetitionInstances(StaticConf.Management.CompetitionsIds.ChallengeKnockout);
			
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
		public static void ChallengeReward(){
		}
	}
}
