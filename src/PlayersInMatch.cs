/*
 * Tracks which player in the current match is the active one, and picks players from the home or
 * away team by role, status and type. The constructor reads the active match from MatchPlayer,
 * records both team ids and caches the main player and the optional remote human player with their
 * team ids. As a simulator observer it keeps the latest request data, and it clears the active
 * player while the director waits for an actor. Team behaviour notifications then make the main
 * player active, or choose a CPU player from the last request's team and side. Opponent lookups
 * take the other team and the opposite role, and fall back to any playing CPU player.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FootballManagement;
using MatchSimulator;

public class PlayersInMatch : IObserver<Simulator>, IObserver<ActorBehaviourNotify> {

  //MAIN PLAYER REFERENCES
  private MatchInPlayManagementData mCurrentMatchData = null;
  
  private PlayerInMatch mPlayerActive = null;
  private PlayerInMatch mMainPlayer = null;
  private PlayerInMatch mRemotePlayer = null;
  private int mPlayerActiveTeamID = 0;
  private int mMainPlayerTeamID = 0;
  private int mRemotePlayerTeamID = 0;

  private SoccerRequestData mPrevReq = null;

  public int TeamHomeId { get; private set; }
  public int TeamAwayId { get; private set; }
  
  /// <summary>
  /// Type filters passed to the team lookups: human means Main or RemoteHuman, and CPU means only
  /// the CPU type.
  /// </summary>
  private static readonly List<PlayerType> humanPlayerType = new List<PlayerType>{
    PlayerType.Main,
    PlayerType.RemoteHuman,
  };
  
  private static readonly List<PlayerType> cpuPlayerType = new List<PlayerType>{
    PlayerType.CPU
  };
  
  


  /// <summary>
  /// Raised by SetMainPlayerActive and by the currPlayerActive setter when given a non-null player;
  /// the other ways of changing the active player raise nothing.
  /// </summary>
  public event Action OnPlayerActiveChanged;

  public PlayersInMatch() {
    mCurrentMatchData = MatchPlayer.GetInstance().ActiveMatchInPlay;
    TeamHomeId = mCurrentMatchData.match.matchData.homeTeamId.teamId;
    TeamAwayId = mCurrentMatchData.match.matchData.awayTeamId.teamId;
   
    //Intialize Human Side
    MatchInPlayTeamData mMainTeam = mCurrentMatchData.TeamWithPlayerOfType(PlayerType.Main);
    // A remote team is optional: without one, the remote player stays null and its team id stays
    // 0. The main team is used without a null check, so a main player must exist.
    MatchInPlayTeamData mRemoteTeam = mCurrentMatchData.TeamWithPlayerOfType(PlayerType.RemoteHuman);
    List<PlayerInMatch> mRemoteList = mRemoteTeam != null ? mRemoteTeam.GetPlayersByType(PlayerType.RemoteHuman) : null;
    mMainPlayer = mMainTeam.GetPlayersByType(PlayerType.Main)[0];
    mRemotePlayer = mRemoteList != null && mRemoteList.Count > 0 ? mRemoteTeam.GetPlayersByType(PlayerType.RemoteHuman)[0] : null;
    mMainPlayerTeamID = mMainTeam.Team.Data.HashCode;
    mRemotePlayerTeamID = mRemoteTeam != null ? mRemoteTeam.Team.Data.HashCode : 0;
    
    //Initialize
    currPlayerActive = null;
    mPlayerActiveTeamID = 0;
    
    //Clear
    if(mRemoteTeam != null) {
      mRemoteList.Clear();
    }
    mRemoteList = null;
    mRemoteTeam = null;
    mMainTeam = null;
  }
  
  void IObserver<ActorBehaviourNotify>.OnCompleted() {
  }

  void IObserver<ActorBehaviourNotify>.OnError(Exception error) {
  }

  /// <summary>
  /// Relies on mPrevReq from the latest simulator notification. A HumanPlayerChosen code hands
  /// control to the main player. Any other code maps the request's attacking and defending flags to
  /// a role through positionToRole and picks a CPU player of that role on the request's team.
  /// </summary>
  void IObserver<ActorBehaviourNotify>.OnNext(ActorBehaviourNotify nNotify) {
    // A notification that is not a TeamBehaviourNotify makes this cast throw InvalidCastException.
    TeamBehaviourNotify notify = (TeamBehaviourNotify)nNotify;
    if(notify.Code == MatchSimulator.Const.TeamBehaviourNotify.HumanPlayerChosen)
    {
      SetMainPlayerActive();
    }
    else
    {
      PlayerMacroRole lRole = positionToRole(mPrevReq.TeamIsAttacking, mPrevReq.TeamIsDefending);
      UpdateActivePlayer(mPrevReq.MyTeam.ID, lRole);
    }
  }

  void IObserver<Simulator>.OnCompleted() {
  }

  void IObserver<Simulator>.OnError(Exception error) {
  }

  /// <summary>
  /// Stores each request so the next team behaviour notification can read it. In the WaitingActor
  /// status the active player is cleared through the fields directly, so no change event is raised.
  /// </summary>
  void IObserver<Simulator>.OnNext(Simulator nSim) {
    mPrevReq = (SoccerRequestData)nSim.SimulationData.RequestData;
    if(nSim.DirectorStatus == DirectorInternalStatus.WaitingActor)
    {
      mPlayerActive = null;
      mPlayerActiveTeamID = 0;
    }
  }

  private void RaiseOnPlayerActiveChanged() {
    var handler = OnPlayerActiveChanged;
    if (handler != null) {
      handler();
    }
  }

  /// <summary>
  /// Setting a player also works out its team: the first of the player's teams whose hash code
  /// equals the home or away id. If none matches, mPlayerActiveTeamID keeps its previous value.
  /// Setting null raises no event.
  /// </summary>
  public PlayerInMatch currPlayerActive {
    get { return mPlayerActive; }
    private set {
      mPlayerActive = value;
      if (mPlayerActive != null && mPlayerActive.Player.Teams != null && mPlayerActive.Player.Teams.Count > 0) {
        var teams = mPlayerActive.Player.Teams;
        for (int i = 0; i < teams.Count; ++i) {
          if (teams[i].Data.HashCode == TeamHomeId || teams[i].Data.HashCode == TeamAwayId) {
            mPlayerActiveTeamID = teams[i].Data.HashCode;
            break;
          }
        }
      }
      if (value != null) {
        this.RaiseOnPlayerActiveChanged();
      }
    }
  }

  /// <summary>
  /// These accessors assume an active player is set; with none they dereference null.
  /// </summary>
  public Player PlayerActive { get { return currPlayerActive.Player; } }
  public string PlayerActiveName { get { return currPlayerActive.Player.Data.Name; } }
  public string PlayerActiveSurname { get { return currPlayerActive.Player.Data.Surname; } }
  public int PlayerActiveTeam { get { return mPlayerActiveTeamID; } }

  ~PlayersInMatch() {
    mCurrentMatchData = null;
    mPlayerActive = null;
    mPlayerActiveTeamID = 0;
  }
  
  public PlayerInMatch GetCPUGoalkeeper( int nTeamId )
  {
    return GetCPUPlayer(nTeamId, PlayerMacroRole.Goalkeeper);
  }
   
  public PlayerInMatch GetCPUPlayer( int nTeamId, PlayerMacroRole nRole )
  {
    return GetPlayer(nTeamId, nRole, cpuPlayerType);
  }   
  
  public PlayerInMatch GetHumanPlayer( int nTeamId, PlayerMacroRole nRole )
  {
    return GetPlayer(nTeamId, nRole, humanPlayerType);
  }
  
  /// <summary>
  /// Shared scratch list that lets single-role lookups reuse the list-based queries. Each user adds
  /// one role and clears the list after the query, so it is empty between calls.
  /// </summary>
  private List<PlayerMacroRole> roles = new List<PlayerMacroRole>();
  /// <summary>
  /// Any team id other than TeamHomeId reads the away team. Returns null when nothing matches,
  /// otherwise one match picked uniformly. Random.Range with int bounds excludes the maximum, so
  /// with 3 players the index is 0, 1 or 2.
  /// </summary>
  private PlayerInMatch GetPlayer( int nTeamId, PlayerMacroRole nRole, List<PlayerType> nTypes )
  {
    roles.Add(nRole);
    
    List<PlayerInMatch> lPlayers;
    if (nTeamId == TeamHomeId)
    {
      lPlayers = mCurrentMatchData.HomeTeamData.GetPlayersWithRolesAndTypes(roles, nTypes);
    }
    else
    {
      lPlayers = mCurrentMatchData.AwayTeamData.GetPlayersWithRolesAndTypes(roles, nTypes);
    }

    roles.Clear();
    
    if (lPlayers.Count == 0) { return null; }

    int index = UnityEngine.Random.Range(0, lPlayers.Count);
    return lPlayers[index];
  }

  /// <summary>
  /// Ignores player type and returns any playing goalkeeper of the team, picked at random.
  /// </summary>
  public PlayerInMatch GetGoalkeeperPlaying( int nTeamId )
  {
     List<PlayerInMatch> lPlayers;
     if (nTeamId == TeamHomeId)
      {
        lPlayers = mCurrentMatchData.HomeTeamData.GetPlayersWithStatusAndRole(PlayerStatusInMatch.Playing, PlayerMacroRole.Goalkeeper);
      }
      else
      {
        lPlayers = mCurrentMatchData.AwayTeamData.GetPlayersWithStatusAndRole(PlayerStatusInMatch.Playing, PlayerMacroRole.Goalkeeper);
      }
      if (lPlayers.Count == 0) { return null; }

      int index = UnityEngine.Random.Range(0, lPlayers.Count);
      return lPlayers[index];
  }
  
  public PlayerInMatch GetCPUPlayerPlaying( int nTeamId, PlayerMacroRole nRole )
  {
    return GetPlayer(nTeamId, PlayerStatusInMatch.Playing, nRole, cpuPlayerType);
  }
 
  public PlayerInMatch GetHumanPlayerPlaying( int nTeamId, PlayerMacroRole nRole )
  {
    return GetPlayer(nTeamId, PlayerStatusInMatch.Playing, nRole, humanPlayerType);
  }
  
  /// <summary>
  /// Gathers the playing players of each listed type into one list and picks one at random. This is
  /// the fallback when no player of the wanted role is playing.
  /// </summary>
  private PlayerInMatch GetPlayerAnyRole( int nTeamID, PlayerStatusInMatch nStatus, List<PlayerType> nTypes )
  {
      List<PlayerInMatch> lPlayers = new List<PlayerInMatch>();
      if (nTeamID == TeamHomeId)
     {
        foreach (PlayerType type in nTypes){
          lPlayers.AddRange(mCurrentMatchData.HomeTeamData.GetPlayersWithStatusByType(nStatus, type));
        }
      }
      else
      {
        foreach (PlayerType type in nTypes){
          lPlayers.AddRange(mCurrentMatchData.AwayTeamData.GetPlayersWithStatusByType(nStatus, type));
        }
      }

      if (lPlayers.Count == 0) { return null; }

      int index = UnityEngine.Random.Range(0, lPlayers.Count);
      return lPlayers[index];
  }

  private PlayerInMatch GetPlayer ( int nTeamId, PlayerStatusInMatch nStatus, PlayerMacroRole nRole, List<PlayerType> nTypes )
  {
    roles.Add(nRole);
    PlayerInMatch lPlayer = GetPlayer(nTeamId, nStatus, roles, nTypes);
    roles.Clear();    
    return lPlayer;
  }
 
  private PlayerInMatch GetPlayer( int nTeamId, PlayerStatusInMatch nStatus, List<PlayerMacroRole> nRoles, List<PlayerType> nTypes )
  {
    List<PlayerInMatch> lPlayers;
    if (nTeamId == TeamHomeId)
    {
      lPlayers = mCurrentMatchData.HomeTeamData.GetPlayersWithStatusRolesAndTypes(nStatus, nRoles, nTypes);
    }
    else
    {
      lPlayers = mCurrentMatchData.AwayTeamData.GetPlayersWithStatusRolesAndTypes(nStatus, nRoles, nTypes);
    }

    if (lPlayers.Count == 0) { return null; }

    int index = UnityEngine.Random.Range(0, lPlayers.Count);
    return lPlayers[index];
  }
   
  /// <summary>
  /// Checks the away team's convocated players before the home team's, and returns null if neither
  /// has the id.
  /// </summary>
  public PlayerInMatch GetPlayerById( int nPlayerId )
  {
     PlayerInMatch lPlayer = null;
     lPlayer = mCurrentMatchData.AwayTeamData.GetConvocatedPlayer(nPlayerId);
     if (lPlayer == null)
     {
		  lPlayer = mCurrentMatchData.HomeTeamData.GetConvocatedPlayer(nPlayerId);
	   }
     return lPlayer;
  }
  
  //////////////////
  //// SETTERS /////
  //////////////////

  public void SetMainPlayerActive()
  {
    mPlayerActive     = mMainPlayer;
    mPlayerActiveTeamID = mMainPlayerTeamID;
    RaiseOnPlayerActiveChanged();
  }
 
  /// <summary>
  /// Unlike SetMainPlayerActive, this raises no OnPlayerActiveChanged. With no remote player, the
  /// active player becomes null and the team id becomes 0.
  /// </summary>
  public void SetRemotePlayerActive()
  {
    mPlayerActive     = mRemotePlayer;
    mPlayerActiveTeamID = mRemotePlayerTeamID;
  }
    
  /// <summary>
  /// Tries a playing CPU player in the role, then any playing CPU player of the team. The team id
  /// is then set to nTeamId, overriding what the setter derived, even when both lookups return
  /// null.
  /// </summary>
  private void UpdateActivePlayer( int nTeamId, PlayerMacroRole nRole )
  {
    currPlayerActive = GetCPUPlayerPlaying(nTeamId, nRole);
    if (currPlayerActive == null)
    {
      currPlayerActive = GetPlayerAnyRole(nTeamId, PlayerStatusInMatch.Playing, cpuPlayerType);
    }
    mPlayerActiveTeamID = nTeamId;
  }

  /// <summary>
  /// Only red card and goal outcomes change anything; other outcome ids are ignored.
  /// </summary>
  public void UpdateActivePlayerStatistics( int nOutcomeId )
  {        
    if (nOutcomeId == MatchSimulator.StaticConf.ID.Outcome.red_card)
    {
      ExpellActivePlayer();
    }
    else if (nOutcomeId == MatchSimulator.StaticConf.ID.Outcome.goal)
    {
      GoalScoredByActivePlayer();
    }
  }

  public void ExpellActivePlayer()
  {
    currPlayerActive.Expel();
  }

  private void GoalScoredByActivePlayer()
  {
    // The performance is read, changed and assigned back, so the new count is stored on the player
    // even if Performance returns a copy.
    PlayerMatchPerformance lPerformance = currPlayerActive.Performance;
    lPerformance.numGoals = lPerformance.numGoals + 1;
    currPlayerActive.Performance = lPerformance;
  }

  /// <summary>
  /// Any team id other than the home id counts as away, so with mPlayerActiveTeamID at 0 the
  /// opponent comes from the home team. Needs an active player to read its role.
  /// </summary>
  public PlayerInMatch GetOpponent( )
  {
    int lTeamId = mPlayerActiveTeamID == TeamHomeId ? TeamAwayId : TeamHomeId;
    
    PlayerMacroRole lRole = OpposingRoleTo(currPlayerActive.Role);
    PlayerInMatch lPlayer = GetCPUPlayerPlaying(lTeamId, lRole);
    
    if (lPlayer == null)
    {
      lPlayer = GetPlayerAnyRole(lTeamId, PlayerStatusInMatch.Playing, cpuPlayerType);
    }
    
    return lPlayer;
  }

  /// <summary>
  /// The player's flags are inverted before mapping. An attacking player (true, false) becomes
  /// (false, true), so a Defender is sought. A player whose two flags are equal maps to Central
  /// either way.
  /// </summary>
  public PlayerInMatch GetOpponentTo( int nPlayerTeamId, bool nPlayerIsAttacking, bool nPlayerIsDefending )
  {
    PlayerMacroRole lRole = positionToRole(!nPlayerIsAttacking, !nPlayerIsDefending);
    
    int lTeamId = nPlayerTeamId == TeamHomeId ? TeamAwayId : TeamHomeId;
    PlayerInMatch lPlayer = GetCPUPlayerPlaying(lTeamId, lRole);

    if (lPlayer == null)
    {
      lPlayer = GetPlayerAnyRole(lTeamId, PlayerStatusInMatch.Playing, cpuPlayerType);
    }
    
    return lPlayer;
  }

  public PlayerInMatch GetOpponentToMainPlayer( bool nPlayerIsAttacking, bool nPlayerIsDefending)
  {
    return GetOpponentTo(mMainPlayerTeamID, nPlayerIsAttacking, nPlayerIsDefending);
  }

  /// <summary>
  /// The opponent team is away only if one of the player's teams hashes to the home id. Otherwise,
  /// including when the team list is empty, it is the home team.
  /// </summary>
  public PlayerInMatch GetOpponentFor( PlayerInMatch nPlayer ) {
    int lOpponentsId = 0;
    for (int i = 0; i < nPlayer.Player.Teams.Count; i++) {
      if (nPlayer.Player.Teams[i].Data.HashCode == TeamHomeId) {
        lOpponentsId = TeamAwayId;
        break;
      }
    }
    if (lOpponentsId == 0) {
      lOpponentsId = TeamHomeId;
    }

    var lRole = OpposingRoleTo(nPlayer.Role);
    var lPlayer = GetCPUPlayerPlaying(lOpponentsId, lRole);
    if (lPlayer == null) {
      lPlayer = GetPlayerAnyRole(lOpponentsId, PlayerStatusInMatch.Playing, cpuPlayerType);
    }

    return lPlayer;
  }

  /// <summary>
  /// Equal flags, whether both true or both false, give Central; otherwise the single set flag
  /// decides.
  /// </summary>
  private static PlayerMacroRole positionToRole ( bool nIsAttacking, bool nIsDefending )
  {
    if (nIsAttacking == nIsDefending) { return PlayerMacroRole.Central; }
    if (nIsAttacking) { return PlayerMacroRole.Attacker; }
    return PlayerMacroRole.Defender;
  }
  
  /// <summary>
  /// Swaps Attacker and Defender; any other role, such as Central or Goalkeeper, is returned
  /// unchanged as its own opposite.
  /// </summary>
  private static PlayerMacroRole OpposingRoleTo( PlayerMacroRole nRole ) {
    if (nRole == PlayerMacroRole.Attacker) {
      return PlayerMacroRole.Defender;
    }
    else if (nRole == PlayerMacroRole.Defender) {
      return PlayerMacroRole.Attacker;
    }
    return nRole;
  }
}
