/*
 * Holds one match's teams, side indices and rule flags, and answers which team or player belongs
 * to the local human. HomeTeam and AwayTeam read the fixed slots 0 and 1 and return null when
 * Teams is too short. The lookup methods go through HomeTeamIndex and AwayTeamIndex instead.
 */
namespace MatchDataConverter {
  public class FootballMatchData {
    public const int HOME_IDX = 0;
    public const int AWAY_IDX = 1;

		// identificador de los datos del partido
    public int ID;

    public FootballTeamData[] Teams;
    public int HomeTeamIndex;
    /// <summary>
    /// HomeTeamIndex defaults to 0 and AwayTeamIndex to 1, matching HOME_IDX and AWAY_IDX.
    /// </summary>
    public int AwayTeamIndex = 1;

    public bool HasOverTime;
    public bool HasPenalties;
    public SoccerDirectorData.SoccerSpecialRules SpecialRules = new SoccerDirectorData.SoccerSpecialRules();

    public FootballManagement.CompetitionType competitionType;
    public FootballMatchType matchType;
    public bool streetCompetition;
    //---------- Properties ---------------------

    public FootballTeamData HomeTeam {
      get {
        if (Teams != null && Teams.Length > 0)
          return Teams[HOME_IDX];
        else
          return null;
      }
    }
    public FootballTeamData AwayTeam {
      get {
        if (Teams != null && Teams.Length > 1)
          return Teams[AWAY_IDX];
        else
          return null;
      }
    }

    //---------- Interface ----------------------

    public FootballPlayerData GetLocalHumanPlayer() {
      // The home team is checked first, so when both teams have a local human, the home side's
      // player is returned.
      if (Teams[HomeTeamIndex].HasLocalHumanPlayer)
        return Teams[HomeTeamIndex].GetLocalHumanPlayer();
      else if (Teams[AwayTeamIndex].HasLocalHumanPlayer)
        return Teams[AwayTeamIndex].GetLocalHumanPlayer();
      else
        return null;
    }

    public FootballTeamData GetLocalHumanTeam() {
      if (Teams[HomeTeamIndex].HasLocalHumanPlayer)
        return Teams[HomeTeamIndex];
      else if (Teams[AwayTeamIndex].HasLocalHumanPlayer)
        return Teams[AwayTeamIndex];
      else
        return null;
    }

    /// <summary>
    /// Returns the home team unless it has the local human; returns null only when both teams have
    /// one.
    /// </summary>
    public FootballTeamData GetTeamWithoutLocalHuman() {
      if (!Teams[HomeTeamIndex].HasLocalHumanPlayer)
        return Teams[HomeTeamIndex];
      else if (!Teams[AwayTeamIndex].HasLocalHumanPlayer)
        return Teams[AwayTeamIndex];
      else
        return null;
    }

    /// <summary>
    /// Searches the home team first, then the away team; returns null if neither has the ID.
    /// </summary>
    public FootballPlayerData GetPlayerByID(int id) {
      FootballPlayerData player = null;

      if (player == null)
        player = Teams[HomeTeamIndex].GetPlayerByID(id);

      if (player == null)
        player = Teams[AwayTeamIndex].GetPlayerByID(id);

      return player;
    }
  }
}
