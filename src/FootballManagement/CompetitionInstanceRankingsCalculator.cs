/*
 * Static helpers that compute head-to-head and per-team goal or score figures within one phase of
 * a competition instance. Each public method resolves the phase with GetPhase and then, except the
 * first overload, narrows to the matches that GetDirectMatchesInPhase returns, for either a list
 * of teams or a pair of teams. Each method then sums goals or MatchScores values. Two-team methods
 * return team1's total minus team2's, so a positive result favours team1.
 */
using System.Collections.Generic;
namespace FootballManagement
{
	public static class CompetitionInstanceRankingsCalculator
	{
		public static int TeamGoalsScoredInPhaseAwayMatches(CompetitionInstanceData competitionInstance, int phaseNum, int teamId)
		{
			CompetitionInstancePhaseData phase=competitionInstance.GetPhase(phaseNum);
			return(TeamGoalsScoredInPhaseAwayMatches(phase,teamId));
		}
		/// <summary>
		/// Walks every match of every group in the phase, not a filtered subset, and adds
		/// goalsAwayTeam only where teamId played away; a phase with no groups or no matches yields
		/// 0.
		/// </summary>
		static int TeamGoalsScoredInPhaseAwayMatches(CompetitionInstancePhaseData phase, int teamId)
		{
			int goals=0;
			for(int i=0;i < phase.groups.Count;i++)
			{
				for(int j=0;j < phase.groups[i].matches.Count;j++)
				{
					MatchData match=phase.groups[i].matches[j];
					if(match.awayTeamId.teamId == teamId)
						goals += match.goalsAwayTeam;
				}
			}
			return(goals);
		}
		/// <summary>
		/// Each match adds to a team's total only if that team appears in it, so a match between
		/// team1 and a third team still counts for team1. Example: A at home against C with
		/// homeScore 3, and B away against A with awayScore 1, gives 3 - 1 = 2 for A, B.
		/// </summary>
		public static int ScoreDifferenceInPhase(CompetitionInstanceData competitionInstance, int phaseNum, int team1Id, int team2Id, List<int> allTeams)
		{
			CompetitionInstancePhaseData phase=competitionInstance.GetPhase(phaseNum);
			int team1Score=0;
			int team2Score=0;
			List<MatchData> matches=competitionInstance.GetDirectMatchesInPhase(phase,allTeams);
			for(int i=0;i < matches.Count;i++)
			{
				MatchData match=matches[i];
				MatchScores scores=CompetitionInstanceData.GetMatchScores(match);
				if(match.homeTeamId.teamId == team1Id)
					team1Score += scores.homeScore;
				else if(match.awayTeamId.teamId == team1Id)
					team1Score += scores.awayScore;
				if(match.homeTeamId.teamId == team2Id)
					team2Score += scores.homeScore;
				else if(match.awayTeamId.teamId == team2Id)
					team2Score += scores.awayScore;
			}
			return(team1Score - team2Score);
		}
		/// <summary>
		/// Unlike ScoreDifferenceInPhase, only matches with team1 and team2 facing each other
		/// count, in either home/away order; matches against other listed teams are ignored.
		/// </summary>
		public static int DirectMatchesScoreDifferenceInPhase(CompetitionInstanceData competitionInstance, int phaseNum, int team1Id, int team2Id, List<int> allTeams)
		{
			CompetitionInstancePhaseData phase=competitionInstance.GetPhase(phaseNum);
			int team1Goals=0;
			int team2Goals=0;
			List<MatchData> matches=competitionInstance.GetDirectMatchesInPhase(phase,allTeams);
			for(int i=0;i < matches.Count;i++)
			{
				MatchData match=matches[i];
				MatchScores scores=CompetitionInstanceData.GetMatchScores(match);
				if(match.homeTeamId.teamId == team1Id && match.awayTeamId.teamId == team2Id)
				{
					team1Goals += scores.homeScore;
					team2Goals += scores.awayScore;
				}
				else if(match.homeTeamId.teamId == team2Id && match.awayTeamId.teamId == team1Id)
				{
					team2Goals += scores.homeScore;
					team1Goals += scores.awayScore;
				}
			}
			return(team1Goals - team2Goals);
		}
		/// <summary>
		/// The else branch treats team1 as the away side, which relies on the pair overload
		/// returning only matches between these two teams. Example: A 2-1 B at home, then B 1-1 A
		/// gives A 3, B 2, result 1.
		/// </summary>
		public static int DirectGameGoalsInPhase(CompetitionInstanceData competitionInstance, int phaseNum, int team1Id, int team2Id)
		{
			CompetitionInstancePhaseData phase=competitionInstance.GetPhase(phaseNum);
			int team1Goals=0;
			int team2Goals=0;
			List<MatchData> matches=competitionInstance.GetDirectMatchesInPhase(phase,team1Id,team2Id);
			for(int i=0;i < matches.Count;i++)
			{
				MatchData match=matches[i];
				if(match.homeTeamId.teamId == team1Id)
				{
					team1Goals += match.goalsHomeTeam;
					team2Goals += match.goalsAwayTeam;
				}
				else
				{
					team1Goals += match.goalsAwayTeam;
					team2Goals += match.goalsHomeTeam;
				}
			}
			return(team1Goals - team2Goals);
		}
		/// <summary>
		/// Compares each team's own goal difference over the returned matches. Example: A beats C
		/// 3-0 (+3) and loses to B 1-2 (-1) giving +2; B has +1 from that win, so the result is 1.
		/// </summary>
		public static int DirectMatchesGoalsDifferenceInPhase(CompetitionInstanceData competitionInstance, int phaseNum, int team1Id, int team2Id, List<int> allTeams)
		{
			CompetitionInstancePhaseData phase=competitionInstance.GetPhase(phaseNum);
			int team1Goals=0;
			int team2Goals=0;
			List<MatchData> matches=competitionInstance.GetDirectMatchesInPhase(phase,allTeams);
			for(int i=0;i < matches.Count;i++)
			{
				MatchData match=matches[i];
				if(match.homeTeamId.teamId == team1Id)
					team1Goals += match.goalsHomeTeam - match.goalsAwayTeam;
				else if(match.awayTeamId.teamId == team1Id)
					team1Goals += match.goalsAwayTeam - match.goalsHomeTeam;
				if(match.homeTeamId.teamId == team2Id)
					team2Goals += match.goalsHomeTeam - match.goalsAwayTeam;
				else if(match.awayTeamId.teamId == team2Id)
					team2Goals += match.goalsAwayTeam - match.goalsHomeTeam;
			}
			return(team1Goals - team2Goals);
		}
		public static int TeamGoalsScoredInPhase(CompetitionInstanceData competitionInstance, int phaseNum, int teamId, List<int> allTeams)
		{
			int goals=0;
			CompetitionInstancePhaseData phase=competitionInstance.GetPhase(phaseNum);
			List<MatchData> matches=competitionInstance.GetDirectMatchesInPhase(phase,allTeams);
			for(int i=0;i < matches.Count;i++)
			{
				MatchData match=matches[i];
				if(match.homeTeamId.teamId == teamId)
					goals += match.goalsHomeTeam;
				else if(match.awayTeamId.teamId == teamId)
					goals += match.goalsAwayTeam;
			}
			return(goals);
		}
		public static int TeamGoalsScoredInPhaseAwayMatches(CompetitionInstanceData competitionInstance, int phaseNum, int teamId, List<int> allTeams)
		{
			int goals=0;
			CompetitionInstancePhaseData phase=competitionInstance.GetPhase(phaseNum);
			List<MatchData> matches=competitionInstance.GetDirectMatchesInPhase(phase,allTeams);
			for(int i=0;i < matches.Count;i++)
			{
				MatchData match=matches[i];
				if(match.awayTeamId.teamId == teamId)
					goals += match.goalsAwayTeam;
			}
			return(goals);
		}
		public static int TeamGoalsDifference(CompetitionInstanceData competitionInstance, int phaseNum, int teamId, List<int> allTeams)
		{
			int goalsScored=0;
			int goalsConceded=0;
			CompetitionInstancePhaseData phase=competitionInstance.GetPhase(phaseNum);
			List<MatchData> matches=competitionInstance.GetDirectMatchesInPhase(phase,allTeams);
			for(int i=0;i < matches.Count;i++)
			{
				MatchData match=matches[i];
				if(match.homeTeamId.teamId == teamId)
				{
					goalsScored += match.goalsHomeTeam;
					goalsConceded += match.goalsAwayTeam;
				}
				else if(match.awayTeamId.teamId == teamId)
				{
					goalsScored += match.goalsAwayTeam;
					goalsConceded += match.goalsHomeTeam;
				}
			}
			return(goalsScored - goalsConceded);
		}
		public static int DirectAwayMatchesGoalsDifferenceInPhase(CompetitionInstanceData competitionInstance, int phaseNum, int team1Id, int team2Id)
		{
			CompetitionInstancePhaseData phase=competitionInstance.GetPhase(phaseNum);
			int team1Goals=0;
			int team2Goals=0;
			List<MatchData> matches=competitionInstance.GetDirectMatchesInPhase(phase,team1Id,team2Id);
			for(int i=0;i < matches.Count;i++)
			{
				MatchData match=matches[i];
				// Only away goals are counted: when team1 hosts, team2's away goals are added;
				// otherwise team1 was away. Example: A 1-2 B at A's ground and B 0-1 A gives 1 - 2
				// = -1.
				if(match.homeTeamId.teamId == team1Id)
					team2Goals += match.goalsAwayTeam;
				else
					team1Goals += match.goalsAwayTeam;
			}
			return(team1Goals - team2Goals);
		}
	}
}
