using MatchDataConverter;

namespace FootballManagement
{
	/// <summary>
	/// Closes a match that was played live: the simulated score and the local human player's
	/// performance go into the match in play, which is then completed like a quick-simulated one,
	/// and the other open matches of its competition phase in that week are played.
	/// </summary>
	public static class EndOfMatch
	{
		public static void MatchEnded(FootballMatchData data)
		{
			MatchInPlayManagementData matchInPlay = MatchPlayer.GetInstance().GetMatchInPlay(data.ID);
			Match match = matchInPlay.match;
			match.matchData.goalsHomeTeam = data.Teams[data.HomeTeamIndex].Performance.regularGoals;
			match.matchData.goalsAwayTeam = data.Teams[data.AwayTeamIndex].Performance.regularGoals;
			match.matchData.penaltyGoalsHomeTeam = data.Teams[data.HomeTeamIndex].Performance.penaltyGoals;
			match.matchData.penaltyGoalsAwayTeam = data.Teams[data.AwayTeamIndex].Performance.penaltyGoals;

			FootballPlayerData humanData = data.GetLocalHumanPlayer();
			PlayerInMatch human = matchInPlay.TeamWithConvocatedPlayerOfType(PlayerType.Main).GetConvocatedPlayer(humanData.ID);
			human.Performance = SimToDbConverter.ConvertPlayerPerformance(humanData.Performance);

			MatchPlayer.GetInstance().CompleteMatch(match);
			Scheduler.Instance.PlayMatchesOfCompetitionInstance(match.competition, match.phaseNum, match.matchData.calendarTime);
		}
	}
}
