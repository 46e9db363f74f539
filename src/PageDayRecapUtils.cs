/*
 * Static helpers for the day recap that read the current and previous matches from MatchPlayer and
 * derive their week, phase, fixtures, leg and ranking. The two week-fixture methods scan the
 * match's group in its phase and wrap each fixture of the requested week in a new Match. That
 * Match carries the fixture's 1-based position as matchNum plus the same competition, phase and
 * group.
 */
using System;
using System.Collections.Generic;
using FootballManagement;

public static class PageDayRecapUtils 
{
	public static WeekOfYear GetPreviousMatchWeek()
	{
        Match matchData = MatchPlayer.GetInstance().PreviousActiveMatchInPlay;
		return matchData.matchData.calendarTime;
	}

    public static MatchInPlayManagementData GetMatchInPlay()
    {
        return MatchPlayer.GetInstance().ActiveMatchInPlay;
    }

    public static CompetitionPhaseData GetPhaseData(MatchInPlayManagementData matchInPlay)
    {
        return matchInPlay.match.CompetitionPhase;
    }

	public static CompetitionPhaseData GetPhaseData(Match match)
	{
		return match.CompetitionPhase;
	}
  
   
    public static List<Match> GetWeekMatches(WeekOfYear week)
    {
        MatchInPlayManagementData matchInPlay = MatchPlayer.GetInstance().ActiveMatchInPlay;
        
        CompetitionInstancePhaseData competitionPhase = matchInPlay.match.competition.GetPhase(matchInPlay.match.phaseNum);

        // groupNum is 1-based, so it is shifted down to index the groups list.
        List<MatchData> matches = competitionPhase.groups[matchInPlay.match.groupNum - 1].matches;
        List<Match> returnValue = new List<Match>();

        for (int i = 0; i < matches.Count; ++i)
        {
            if (matches[i].calendarTime == week)
            {       
                Match match = new Match();
                match.matchData = matches[i];
                match.matchNum = i + 1;
                match.phaseNum = matchInPlay.match.phaseNum;
                match.competition = matchInPlay.match.competition;
                match.groupNum = matchInPlay.match.groupNum;
                returnValue.Add(match);
            }
        }
        return returnValue;
    }

	/// <summary>
	/// Uses the previous match both for the week and for the group it scans.
	/// </summary>
	public static List<Match> GetPrevMatchWeekMatches()
	{
		WeekOfYear week = GetPreviousMatchWeek();
        Match matchInPlay = MatchPlayer.GetInstance().PreviousActiveMatchInPlay;

		CompetitionInstancePhaseData competitionPhase = matchInPlay.competition.GetPhase(matchInPlay.phaseNum);

        List<MatchData> matches = competitionPhase.groups[matchInPlay.groupNum - 1].matches;
        List<Match> returnValue = new List<Match>();

		for (int i = 0; i < matches.Count; ++i)
		{
			if (matches[i].calendarTime == week)
			{       
                Match match = new Match();
                match.matchData = matches[i];
                match.matchNum = i + 1;
                match.phaseNum = matchInPlay.phaseNum;
                match.competition = matchInPlay.competition;
                match.groupNum = matchInPlay.groupNum;
				returnValue.Add(match);
			}
		}
		return returnValue;
	}

	/// <summary>
	/// Returns −1 for any phase that is not round-robin, since only those have a group ranking.
	/// </summary>
	public static int GetTeamRanking(Match match, TeamId teamId)
	{
		CompetitionPhaseData phaseData = match.CompetitionPhase;

		if (phaseData.type == CompetitionPhaseType.RoundRobin)
		{
			List<RankingData> rankings = match.CompetitionInstanceGroup.ranking;
			return GetTeamRanking(teamId, rankings);
		}	
		return -1;
	}


    /// <summary>
    /// 0 for the first leg, 1 for any other leg.
    /// </summary>
    public static int GetCompetitionLeg(MatchInPlayManagementData matchInPlay)
    {
        if (matchInPlay.match.matchData.leg == CompetitionLeg.First)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
    /// <summary>
    /// Linear scan giving a 1-based position: a team at index 2 returns 3, and a team not in the
    /// list returns −1.
    /// </summary>
    private static int GetTeamRanking(TeamId teamId, List<RankingData> rankings)
    {
        int ranking = -1;
        bool found = false;
        int index = 0;

        while (found == false)
        {
            if (index >= rankings.Count)
            {
                found = true;
            }
            else if (rankings[index].teamId == teamId)
            {
                ranking = index + 1;
                found = true;
            }
            index++;
        }
        return ranking;
    }
}
