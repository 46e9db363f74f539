/*
 * Creates and manages the one-match online friendly competition. GenerateOnlineFriendlyMatch
 * copies both teams' data into two fixed placeholder teams, signs the main player to the player's
 * placeholder when needed, and registers a new running competition instance whose first phase
 * holds one group with one match. It then returns the Match built from that match data. The other
 * methods check whether a player can take such a match, move the match date to the current week,
 * and remove unfinished instances, rescheduling once afterwards.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace FootballManagement
{
    public static class OnlineFriendlyMatchGeneration
    {
        /// <summary>
        /// Pairs the player's team with its opponent for one match.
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
        /// Returns true as soon as any online friendly instance has a status other than Completed.
        /// </summary>
        private static bool OnlineMatchIsScheudled(Player player)
        {
            ManagementDataManager mgmtdm = ManagementDataManager.GetInstance();

            List<CompetitionInstanceData> competitionInstances = mgmtdm.GetCompetitionInstances(StaticConf.Management.CompetitionsIds.OnlineFriendlyKnockout);
            for(int i = 0; i < competitionInstances.Count; i++)
            {
                CompetitionInstanceData competInst = competitionInstances[i];
                if(competInst.Status != CompetitionStatus.Completed)
                {
                    return true;
                }
            }

            return false;
        }

        public static Match GenerateOnlineFriendlyMatch(Team playerTeam, Team adversaryTeam)
        {
            Match match;
			
            ManagementDataManager mgmtdm = ManagementDataManager.GetInstance();
			
            // Both sides are played by fixed placeholder teams, loaded from the teams asset when
            // not found, whose data is overwritten with the data of the given teams.
            Team placeholderAdversaryTeam = mgmtdm.GetTeamById(StaticConf.Management.Team.AdversaryOnlineTeam, TeamNotFoundReaction.LoadTeamsAsset);
            placeholderAdversaryTeam.Data.ChangeDataWithoutSaving(adversaryTeam.Data);
            Team placeholderPlayerTeam = mgmtdm.GetTeamById(StaticConf.Management.Team.MainPlayerOnlineTeam, TeamNotFoundReaction.LoadTeamsAsset);
            placeholderPlayerTeam.Data.ChangeDataWithoutSaving(playerTeam.Data);

            // The main player is signed to the placeholder only when not already playing there, so
            // a repeated generation does not sign a second contract.
            if(!placeholderPlayerTeam.MainPlayerPlaysHere())
            {
                PlayersContractsHandler.NewPlayerSignedTeamContract(ManagementDataManager.GetInstance().MainPlayer, 
                                                        placeholderPlayerTeam, 
                                                        0, 0, 
                                                        0, 0, 
                                                        100f, 
                                                        100f, 
                                                        100f);
            }

            CompetitionData competData = mgmtdm.GetCompetitionByIdLatestVersion(StaticConf.Management.CompetitionsIds.OnlineFriendlyKnockout);

            CompetitionInstanceData.CompetitionInstanceDataInfo competInstDI = new CompetitionInstanceData.CompetitionInstanceDataInfo();
            competInstDI.competitionId = competData.HashCode;

            // The id is the first free one under the online friendly full id followed by "_", so
            // each generated match gets its own instance.
            string competInstanceId = mgmtdm.GetFirstFreeCompetitionIstanceFullId(StaticConf.Management.CompetitionsIds.OnlineFriendlyKnockoutFullId + "_");
            competInstDI.id = competInstanceId;
            competInstDI.year = mgmtdm.selectedGame.CurrentCalendarTime.year;
            competInstDI.ranking = new List<TeamId>();
            competInstDI.status = CompetitionStatus.Running;
            competInstDI.simulation = CompetitionInstanceData.SimulationType.Complete;
            // One phase entry is made for each phase of the competition, each Uninitialized with
            // no groups; the instance is registered and initialized before the match is attached.
            competInstDI.phases = new List<CompetitionInstancePhaseData>();
            for(int i = 0; i < competData.Phases.Count; i++)
            {
                CompetitionInstancePhaseData cip = new CompetitionInstancePhaseData();
                cip.status = CompetitionStatus.Uninitialized;
                cip.groups = new List<CompetitionInstanceGroup>();
                competInstDI.phases.Add(cip);
            }
            CompetitionInstanceData competInst = new CompetitionInstanceData(competInstDI, true);
            mgmtdm.competitionsInstancesSaver.Add(competInst);
            mgmtdm.InitCompetition(competInst);

            // Only phase 0 gets a group, and that group holds exactly one match with the player's
            // placeholder at home. Penalty goals start at -1 for both sides.
            CompetitionInstancePhaseData cipd = competInstDI.phases[0];
            CompetitionInstanceGroup cipg = new CompetitionInstanceGroup();
            List<MatchData> mda = new List<MatchData>();

            MatchData md = new MatchData();
            md.homeTeamId = placeholderPlayerTeam.Data.CompleteId;
            md.awayTeamId = placeholderAdversaryTeam.Data.CompleteId;
            md.leg = CompetitionLeg.First;
            md.penaltyGoalsHomeTeam = -1;
            md.penaltyGoalsAwayTeam = -1;
            md.calendarTime = mgmtdm.selectedGame.CurrentCalendarTime;
            md.open = true;
            md.leg = CompetitionLeg.First;
            match = new Match(md, competInst, 1, 1, 1, 10);
            match.convocationCoachMode = ConvocationCoachMode.DontCheckCoachRelation;
            match.convocationEnergyMode = ConvocationEnergyMode.CheckEnergy;
			
            mda.Add(md);
            cipg.matches = mda;
            cipd.groups.Add(cipg);
            competInstDI.phases[0] = cipd;

            return match;
        }

        /// <summary>
        /// National opponents need only that the player has a national team. For a tutorial club,
        /// the opponent must be in the same league and the player's club must be at home.
        /// Otherwise, the player's club must be at home against a team from a different league and
        /// a different country, at the same division number and league type. For example, two
        /// first-division leagues of the same type in countries A and B pass, but the same two
        /// clubs in one country fail.
        /// </summary>
        public static bool OnlineFriendlyMatchIsCompatible(Player player, Match match)
        {
            if(match.AwayTeam.Data.MacroType == TeamMacroType.National)
            {
                return player.NationalTeam != null;
            }
            else
            {
                if(player.Club != null && player.Club.Data.Type == TeamType.Tutorial)
                {
                    return (match.AwayTeam.CurrentLeague.ID == player.Club.CurrentLeague.ID && match.HomeTeam == player.Club);
                }
                else
                {
                    return (player.Club != null &&
                        match.AwayTeam.CurrentLeague.ID != player.Club.CurrentLeague.ID &&
                        match.HomeTeam == player.Club &&
                        player.Club.Country.Data.HashCode != match.AwayTeam.Country.Data.HashCode &&
                        player.Club.CurrentLeague.LeagueDivisionNumber == match.AwayTeam.CurrentLeague.LeagueDivisionNumber &&
                        player.Club.CurrentLeague.Type == match.AwayTeam.CurrentLeague.Type);
                }
            }
        }

        /// <summary>
        /// When the match date differs from the current week, the date is set both in the stored
        /// match data of group 0, match 0 and in the Match's own data, so the two agree; returns
        /// whether a change was made.
        /// </summary>
        public static bool UpdateOnlineFriendlyMatch(Match match)
        {
            if(match.matchData.calendarTime != ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime)
            {
                CompetitionInstancePhaseData cipd = match.CompetitionInstancePhase;
                MatchData matchData = cipd.groups[0].matches[0];
                matchData.calendarTime = ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime;
                cipd.groups[0].matches[0] = matchData;
                match.matchData.calendarTime = ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Rescheduling runs only when unscheduling the friendly match reports success.
        /// </summary>
        public static void DeactivateOnlineFriendlyMatch()
        {
            if(MatchPlayer.GetInstance().UnscheduleOnlineFriendlyMatch())
            {
                MatchPlayer.GetInstance().PrepareForPlayHumanPlayersMatches();
                Scheduler.Instance.ScheduleCompetitionsAndMatches();
            }
        }

        /// <summary>
        /// Removes every online friendly instance not marked Completed, then prepares and
        /// reschedules once, only if at least one was removed.
        /// </summary>
        public static void DeleteIncompleteOnlineFriendlyMatches()
        {
            ManagementDataManager mdm = ManagementDataManager.GetInstance();

            List<CompetitionInstanceData> competitionInstances = mdm.GetCompetitionInstances(StaticConf.Management.CompetitionsIds.OnlineFriendlyKnockout);
            int removed = 0;
            for(int i = 0; i < competitionInstances.Count; i++)
            {
                CompetitionInstanceData competInst = competitionInstances[i];
                if(competInst.Status != CompetitionStatus.Completed)
                {
                    mdm.RemoveCompetitionInstance(competInst);
                    removed++;
                }
            }

            if(removed > 0)
            {
                MatchPlayer.GetInstance().PrepareForPlayHumanPlayersMatches();
                Scheduler.Instance.ScheduleCompetitionsAndMatches();
            }
        }
    }
}
