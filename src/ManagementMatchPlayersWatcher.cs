/*
 * Observes a match simulator and turns each finished team action into per-player statistics in the
 * management data of the match in play. Start resolves the home and away teams from the active
 * match, and OnNext compares the acting team's id against them, so Start must run before the first
 * notification. A goal credits a goal to a picked player. A non-goal action by the team in
 * possession counts either a missed shot or a played and missed pass, depending on the pitch zone.
 * PickPlayer maps a simulator actor to a management player: either the team's Main player or a
 * random player of a given role.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using FootballManagement;
using MatchDataConverter;
using MatchSimulator;

public class ManagementMatchPlayersWatcher : MonoBehaviour, IObserver<Simulator> {

    /// <summary>
    /// Bit tested in an actor's flags. When it is set, PickPlayer returns the team's Main player
    /// instead of drawing a squad member by role.
    /// </summary>
    private const int MainPlayerFlag = 4;

    private int activeHomePlayerId;
    private Team homeTeam;
    private Team awayTeam;

    /// <summary>
    /// Filled by InitRoleSelector. For each preferred role it holds a list in which the number of
    /// copies of a role sets how likely RandomRoleByPreferredRole is to draw it.
    /// </summary>
    private IDictionary<PlayerMacroRole, List<PlayerMacroRole>> roleSelector;

    void IObserver<Simulator>.OnCompleted() {
    }

    void IObserver<Simulator>.OnError(Exception error) {
    }

    void IObserver<Simulator>.OnNext(Simulator simulator) {
        // Notifications for simulations with no match in play are ignored, and so are steps that
        // did not end with NoErrorExecute.
        MatchInPlayManagementData matchInPlay = MatchPlayer.GetInstance().GetMatchInPlay(simulator.ID);
        if (matchInPlay == null) {
            return;
        }
        if (simulator.LastContinueResult != SimulatorError.NoErrorExecute) {
            return;
        }

        SoccerResponseData responseData = (SoccerResponseData)simulator.SimulationData.ResponseData;
        SoccerRequestData requestData = (SoccerRequestData)simulator.SimulationData.RequestData;

        SimulatorMatchData matchData = (SimulatorMatchData)simulator.MatchData;

        // Only steps where the director reports NoWaitingActor are counted.
        if (simulator.DirectorStatus == DirectorInternalStatus.NoWaitingActor) {
            int teamActorId = requestData.ActorId;
            String teamActorTeamName = matchData.TeamsData[teamActorId].Name;

            // The acting team is matched against the two management teams by the hash code stored
            // in their data. An id that matches neither team leaves both flags false.
            bool isHomeTeamAction;
            bool validTeamSimulation = false;
            if (teamActorId == homeTeam.Data.HashCode) {
                isHomeTeamAction = true;
                validTeamSimulation = true;
            }
            else if (teamActorId == awayTeam.Data.HashCode) {
                isHomeTeamAction = false;
                validTeamSimulation = true;
            }
            else {
                isHomeTeamAction = false;
            }

            Actor teamActor = simulator.GetActorById(teamActorId);
            // The response actor is looked up inside the team actor, so it can be null; both
            // branches check for that.
            Actor playerActor = teamActor.GetActorByID(responseData.ActorId);

            // A goal is always credited through the Attacker role, whatever the scorer's position,
            // unless the actor carries the main-player flag.
            if (responseData.Goal) {
                // An unknown team is reported here as an error, and again by the final else branch
                // as a plain log.
                if ((teamActorId != homeTeam.Data.HashCode) && teamActorId != awayTeam.Data.HashCode) {
                    Debug.LogError("Simulator outcome with an actor team ('" + teamActorTeamName + "' id '" + teamActorId + "') not playing in the match in play according to the management system!");
                }
                if (validTeamSimulation && playerActor == null) {
                    Debug.LogError("Simulator goal outcome with a player actor id '" + responseData.ActorId + "' not found in team '" + teamActorTeamName + "'!");
                }
                else if (validTeamSimulation) {
                    // Performance is read into a local, changed and written back through the
                    // property, so the change reaches the player whether or not the property hands
                    // out a copy.
                    PlayerInMatch teamPlayer = PickPlayer(matchInPlay, playerActor.ActorData, isHomeTeamAction, FootballManagement.PlayerMacroRole.Attacker);
                    PlayerMatchPerformance performance = teamPlayer.Performance;
                    ++performance.numGoals;
                    teamPlayer.Performance = performance;
                }
                else {
                    Debug.Log("Simulator outcome with an actor team ('" + teamActorTeamName + "') not playing in the match in play according to the management system!");
                }
            }
            else {
                FieldZone opponentFieldZone;
                FieldZone owngoalZone;

                // Possession means the acting team's id equals the ball possession id in the match
                // data. Non-goal actions by the team without the ball record nothing.
                bool ballPossession = (requestData.ActorId == matchData.BallPossession);
                

                // Zones are relative to the acting team. For the home team, Team2Zone is the
                // opponent's area and Team1Zone its own; for the away team it is the reverse. Any
                // other pitch position counts as Midfield.
                if (isHomeTeamAction) {
                    owngoalZone = FieldZone.Team1Zone;
                    opponentFieldZone = FieldZone.Team2Zone;
                }
                else {
                    owngoalZone = FieldZone.Team2Zone;
                    opponentFieldZone = FieldZone.Team1Zone;
                }
                TeamFieldZone teamFieldZone;
                if (matchData.PitchPosition == opponentFieldZone) {
                    teamFieldZone = TeamFieldZone.AdversaryArea;
                }
                else if (matchData.PitchPosition == owngoalZone){
                    teamFieldZone = TeamFieldZone.OwnArea;
                }
                else {
                    teamFieldZone = TeamFieldZone.Midfield;
                }

                // Example: the home team holds the ball while the pitch position is Team2Zone,
                // which gives AdversaryArea, so the action counts as a missed shot. The same
                // action in Team1Zone or in midfield counts as a pass that was both played and
                // missed.
                if (ballPossession && teamFieldZone == TeamFieldZone.AdversaryArea && playerActor != null) {
                    PlayerInMatch teamPlayer = PickPlayer(matchInPlay, playerActor.ActorData, isHomeTeamAction, FootballManagement.PlayerMacroRole.Attacker);
                    PlayerMatchPerformance performance = teamPlayer.Performance;
                    ++performance.missShots;
                    teamPlayer.Performance = performance;
                }
                else if (ballPossession && teamFieldZone != TeamFieldZone.AdversaryArea && playerActor != null) {
                    PlayerInMatch teamPlayer = PickPlayer(matchInPlay, playerActor.ActorData, isHomeTeamAction, FootballManagement.PlayerMacroRole.Attacker);
                    PlayerMatchPerformance performance = teamPlayer.Performance;
                    ++performance.playedPasses;
                    ++performance.missPasses;
                    teamPlayer.Performance = performance;
                }
            }
        }
    }

    /// <summary>
    /// Teams are resolved once, from the active match, using the LoadTeamsAsset reaction for an id
    /// that is not found.
    /// </summary>
    private void Start() {
        ManagementDataManager dataManager = ManagementDataManager.GetInstance();

        MatchInPlayManagementData matchInPlay = MatchPlayer.GetInstance().ActiveMatchInPlay;

        homeTeam = dataManager.GetTeamById(matchInPlay.match.matchData.homeTeamId, TeamNotFoundReaction.LoadTeamsAsset);
        awayTeam = dataManager.GetTeamById(matchInPlay.match.matchData.awayTeamId, TeamNotFoundReaction.LoadTeamsAsset);

        InitRoleSelector();
    }



    /// <summary>
    /// With the main-player flag set, this returns the first Main player of the acting side. It
    /// logs an error when that side has more or fewer than one; with none, mains[0] throws after
    /// the log. Otherwise a player with the given role is drawn uniformly. The integer Random.Range
    /// excludes its upper bound, so 4 attackers give indices 0 to 3. An empty squad makes Range
    /// return 0, and the index then throws.
    /// </summary>
    private PlayerInMatch PickPlayer(MatchInPlayManagementData matchInPlay, BaseActorData playerActor, bool homeTeamAction, PlayerMacroRole role) {
        PlayerInMatch teamPlayer;

        if ((playerActor.Flags & MainPlayerFlag) > 0) {
            List<PlayerInMatch> mains;
            if (homeTeamAction) {
                mains = matchInPlay.HomeTeamData.GetPlayersByType(PlayerType.Main);
            }
            else {
                mains = matchInPlay.AwayTeamData.GetPlayersByType(PlayerType.Main);
            }

            if (mains.Count > 1) {
                Debug.LogError("ManagementMatchPlayersWatcher.PickPlayer: main player goal event, but the scoring team includes more than 1 Main player");
            }
            if (mains.Count < 1) {
                Debug.LogError("ManagementMatchPlayersWatcher.PickPlayer: main player goal event, but the scoring team don't include any Main player");
            }

            teamPlayer = mains[0];
        }
        else {
            List<PlayerInMatch> teamSquad;
            if (homeTeamAction) {
                teamSquad = matchInPlay.HomeTeamData.GetPlayersWithRole(role);
            }
            else {
                teamSquad = matchInPlay.AwayTeamData.GetPlayersWithRole(role);
            }

            teamPlayer = teamSquad[UnityEngine.Random.Range(0, teamSquad.Count)];
        }

        return teamPlayer;
    }

    


    /// <summary>
    /// The counts in each list act as weights. The Attacker entry holds 60 Attacker, 30 Central, 20
    /// Defender and 1 Goalkeeper, 111 in all, so a draw gives Attacker with a chance of 60/111.
    /// </summary>
    private void InitRoleSelector() {
        roleSelector = new Dictionary<PlayerMacroRole, List<PlayerMacroRole>>();

        List<PlayerMacroRole> selection;

        //goal keeper
        selection = new List<PlayerMacroRole>();
        // The goalkeeper list holds 11 Goalkeeper entries and nothing else, so a goalkeeper always
        // maps to Goalkeeper.
        selection.Add(PlayerMacroRole.Goalkeeper);
        for (int i = 0; i < 10; i++) {
            selection.Add(PlayerMacroRole.Goalkeeper);
        }
        roleSelector.Add(PlayerMacroRole.Goalkeeper, selection);

        //attacker
        selection = new List<PlayerMacroRole>();
        for (int i = 0; i < 60; i++) {
            selection.Add(PlayerMacroRole.Attacker);
        }
        for (int i = 0; i < 30; i++) {
            selection.Add(PlayerMacroRole.Central);
        }
        for (int i = 0; i < 20; i++) {
            selection.Add(PlayerMacroRole.Defender);
        }
        selection.Add(PlayerMacroRole.Goalkeeper);
        roleSelector.Add(PlayerMacroRole.Attacker, selection);

        //central
        selection = new List<PlayerMacroRole>();
        // Central weights total 101: 60 Central, 20 Attacker, 20 Defender and 1 Goalkeeper.
        for (int i = 0; i < 60; i++) {
            selection.Add(PlayerMacroRole.Central);
        }
        for (int i = 0; i < 20; i++) {
            selection.Add(PlayerMacroRole.Attacker);
        }
        for (int i = 0; i < 20; i++) {
            selection.Add(PlayerMacroRole.Defender);
        }
        selection.Add(PlayerMacroRole.Goalkeeper);
        roleSelector.Add(PlayerMacroRole.Central, selection);

        //defender
        selection = new List<PlayerMacroRole>();
        // Defender weights total 110: 50 Defender, 10 Goalkeeper, 30 Central and 20 Attacker.
        for (int i = 0; i < 50; i++) {
            selection.Add(PlayerMacroRole.Defender);
        }
        for (int i = 0; i < 10; i++) {
            selection.Add(PlayerMacroRole.Goalkeeper);
        }
        for (int i = 0; i < 30; i++) {
            selection.Add(PlayerMacroRole.Central);
        }
        for (int i = 0; i < 20; i++) {
            selection.Add(PlayerMacroRole.Attacker);
        }
        roleSelector.Add(PlayerMacroRole.Defender, selection);
    }

    /// <summary>
    /// Draws uniformly from the weighted list of the preferred role. The dictionary indexer throws
    /// KeyNotFoundException for a role with no list, and the lists exist only after Start has run.
    /// </summary>
    private PlayerMacroRole RandomRoleByPreferredRole(PlayerMacroRole preferredRole) {
        return roleSelector[preferredRole][UnityEngine.Random.Range(0, roleSelector[preferredRole].Count)];
    }

}
