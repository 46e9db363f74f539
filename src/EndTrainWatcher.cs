/*
 * Receives Simulator notifications and reacts only once the simulated session reaches final time.
 * It then writes both teams' regular and penalty goals into the cached match data, recomputes the
 * local human player's score and XP, and raises OnMatchDataUpdated. The cached fields are filled
 * in Start from GameplayComponents, so notifications must not arrive before Start.
 */
using MatchDataConverter;
using System;
using UnityEngine;
using MatchSimulator;

//Assegna esito match e nulla piu'. Non fa simulazioni. Si limita ad aggiornare l'esito di un match.
public class EndTrainWatcher : MonoBehaviour, IObserver<Simulator>{
	private FootballMatchData matchData;
	private FootballPlayerData playerData;
	public event Action<FootballMatchData> OnMatchDataUpdated;
	
	void IObserver<Simulator>.OnNext(Simulator simulator) {
		// Every status other than final time is ignored.
		if (simulator.MatchData.Status == StaticConf.MatchStatus.final_time) {
			
			// Fails with InvalidCastException if the simulator carries a different match data
			// type.
			SimulatorMatchData data = (SimulatorMatchData)simulator.MatchData;
			// Team1 results go to the home team and Team2 results to the away team.
			matchData.Teams[matchData.HomeTeamIndex].Performance.regularGoals = data.TeamGoals[data.Team1];
			matchData.Teams[matchData.AwayTeamIndex].Performance.regularGoals = data.TeamGoals[data.Team2];
			matchData.Teams[matchData.HomeTeamIndex].Performance.penaltyGoals = data.PenaltiesData.TeamPenaltiesGoal[data.Team1];
			matchData.Teams[matchData.AwayTeamIndex].Performance.penaltyGoals = data.PenaltiesData.TeamPenaltiesGoal[data.Team2];
			
			// XP is computed after score, so GetMatchXP sees the updated score in the performance
			// it is passed.
			playerData.Performance.score = Utils.Game.GetMatchScore(playerData.Performance);
			playerData.Performance.xp = Utils.Game.GetMatchXP(matchData, playerData.Performance);
			
			RaiseOnMatchDataUpdated();
		}
	}
	
	void IObserver<Simulator>.OnCompleted() {
		
	}
	
	void IObserver<Simulator>.OnError(Exception error) {
		
	}
	
	void Start() {
		OnMatchDataAvailable(GameplayComponents.Instance.GetComponentAs<FootballMatchData>(StaticConf.GameComponentsID.MatchData));
		// Only Unity's per-frame callbacks stop here; observer calls still reach this component.
		enabled = false;
	}
	
	void OnMatchDataAvailable(FootballMatchData data) {
		matchData = data;
		playerData = matchData.GetLocalHumanPlayer();
	}
	
	void OnDestroy() {
		matchData = null;
		playerData = null;
	}
	
	void RaiseOnMatchDataUpdated() {
		if (OnMatchDataUpdated != null) {
			OnMatchDataUpdated(matchData);
		}
	}
}; // End of class EndTrainWatcher
