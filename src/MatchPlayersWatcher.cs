/*
 * Observes a match simulator and adds the local human player's actions to that player's
 * performance statistics. Start takes the match data and the action monitor from the gameplay
 * components, caches the local human player and then disables the component. Disabling stops
 * Unity's update callbacks but not observer notifications. On each step with an active player and
 * no waiting actor, AnalizeAction checks the player's flags. For the human player it passes the
 * monitor's recorded human events, then its manual events, to AssignEvent, which maps each event
 * type to counters and distance statistics.
 */
using System;
using UnityEngine;
using MatchDataConverter;
using FootballManagement;
using MatchSimulator;

public class MatchPlayersWatcher : MonoBehaviour, IObserver<Simulator> {

    /// <summary>
    /// HumanPlayerFlag is the bit in an active player's flags that marks the human-controlled
    /// player. HumanPlayerType is the event PlayerType value that selects that player's recorded
    /// events.
    /// </summary>
    private const int HumanPlayerFlag = 4;
    private const int HumanPlayerType = 2;

    private ActionMonitor actionMonitor;
    private FootballMatchData matchData;
    private FootballPlayerData localPlayerData;

    void IObserver<Simulator>.OnNext(Simulator simulator) {
        
		SoccerResponseData responseData = (SoccerResponseData)simulator.SimulationData.ResponseData;
		SoccerRequestData requestData = (SoccerRequestData)simulator.SimulationData.RequestData;
		

        // Steps with no response or no active player are skipped.
        if (responseData != null && responseData.ActivePlayer != null) {
            int playerId = responseData.ActivePlayer.ID;
            int playerFlags = responseData.ActivePlayer.Flags;
            int teamId = requestData.ActorId;
            
            if (simulator.DirectorStatus == DirectorInternalStatus.NoWaitingActor) {
                AnalizeAction(simulator.ID, playerId, playerFlags, teamId);
            }
        }
    }

    void IObserver<Simulator>.OnCompleted() {
    }

    void IObserver<Simulator>.OnError(Exception error) {
    }

    private void Start() {
      
        // Match data must already be registered when Start runs, because the local human player is
        // read from it immediately.
        OnMatchDataAvailable(GameplayComponents.Instance.GetComponentAs<FootballMatchData>(StaticConf.GameComponentsID.MatchData));
        actionMonitor = GameplayComponents.Instance.GetObjectComponent<ActionMonitor>(StaticConf.GameComponentsID.ActionMonitor);
        enabled = false;
    }

    private void OnMatchDataAvailable(FootballMatchData data) {
        matchData = data;
        localPlayerData = matchData.GetLocalHumanPlayer();
    }

    private void OnDestroy(){
        actionMonitor = null;
        localPlayerData = null;
        matchData = null;
    }
    
    /// <summary>
    /// playedActions rises on every human action, even when the monitor holds no events. Recorded
    /// events are scanned only if at least one has the human type. Each human event is then
    /// assigned, except a Receive directly followed by a human Assist. Example: [Receive human,
    /// Assist human, Goal other] counts only the Assist.
    /// </summary>
    private void AnalizeAction(int matchId, int playerId, int playerFlags, int teamId) {
        if ((playerFlags & HumanPlayerFlag) > 0) {
            ActionMonitor.EventStats[] stats = actionMonitor.GetRecordedStats();
            localPlayerData.Performance.playedActions++;
            
            if (PlayerTypeActionLoggedNumber(playerId, HumanPlayerType, stats) > 0) {
                for (int i = 0; i < stats.Length; i++) {
                    if (stats[i].PlayerType == HumanPlayerType) {
                        if ((i + 1 < stats.Length) && (stats[i].PlayerType == HumanPlayerType) &&
                                                         (stats[i + 1].PlayerType == HumanPlayerType) &&
                                                         (stats[i].TriggerEvent  == GameEvent.Receive)&&
                                                         (stats[i+1].TriggerEvent  == GameEvent.Assist)
                        ){
                            continue;
                        }
                        AssignEvent(stats, i);
                    }
                }
            }
            // Manual events are all assigned, with no filter on player type and no pairs skipped.
            stats = actionMonitor.GetManualStats();
            for (int i = 0; i < stats.Length; i++) {
                AssignEvent(stats, i);
            }
        }
    }
    
    /// <summary>
    /// The count depends only on each event's PlayerType; every event whose type matches adds one.
    /// </summary>
    private int PlayerTypeActionLoggedNumber(int playerId, int playerType, ActionMonitor.EventStats[] events) {
        int actionsNumber = 0;

        for (int i = 0; i < events.Length; i++) {
            if (events[i].PlayerType == playerType) {
                actionsNumber++;
            }
        }
        return actionsNumber;
    }

    /// <summary>
    /// Each event type adds to one counter. Goals, assists and receptions also record ShootDistance
    /// as a running maximum, a total and a list entry: two goals at 12 and 20 leave a maximum of
    /// 20, a total of 32 and the list [12, 20]. Event types not handled here leave the performance
    /// unchanged.
    /// </summary>
    private void AssignEvent(ActionMonitor.EventStats[] eventsStats, int eventIdx) {
        ActionMonitor.EventStats theEvent = eventsStats[eventIdx];

        if (theEvent.TriggerEvent == GameEvent.Goal) {
            localPlayerData.Performance.goal++;
            if (theEvent.ShootDistance > localPlayerData.Performance.maxGoalDistance) {
                localPlayerData.Performance.maxGoalDistance = theEvent.ShootDistance;
            }
            localPlayerData.Performance.totGoalDistance += theEvent.ShootDistance;
            localPlayerData.Performance.shootDistances.Add(theEvent.ShootDistance);
        }
        else if (theEvent.TriggerEvent == GameEvent.Assist) {
            localPlayerData.Performance.assist++;
            if (theEvent.ShootDistance > localPlayerData.Performance.maxAssistDistance) {
                localPlayerData.Performance.maxAssistDistance = theEvent.ShootDistance;
            }
            localPlayerData.Performance.totAssistDistance += theEvent.ShootDistance;
            localPlayerData.Performance.assistDistances.Add(theEvent.ShootDistance);
        }
        else if ((theEvent.TriggerEvent == GameEvent.Receive) || (theEvent.TriggerEvent == GameEvent.ReceiveStop)) {
            localPlayerData.Performance.successfulPass++;
            if (theEvent.ShootDistance > localPlayerData.Performance.maxPassDistance) {
                localPlayerData.Performance.maxPassDistance = theEvent.ShootDistance;
            }
            localPlayerData.Performance.totPassDistance += theEvent.ShootDistance;
            localPlayerData.Performance.passDistances.Add(theEvent.ShootDistance);
        }
        else if ((theEvent.TriggerEvent == GameEvent.Tackle) || (theEvent.TriggerEvent == GameEvent.Intercept)) {
            localPlayerData.Performance.successfulTackle++;
        }
        else if (theEvent.TriggerEvent == GameEvent.Dribbling) {
            localPlayerData.Performance.successfulDribbling++;
        }
        else if (theEvent.TriggerEvent == GameEvent.YellowCard) {
            localPlayerData.Performance.yellowCard++;
        }
        else if (theEvent.TriggerEvent == GameEvent.RedCard) {
            localPlayerData.Performance.redCard++;
        }
    }
}
