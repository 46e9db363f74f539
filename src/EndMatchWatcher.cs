/*
 * Receives Simulator notifications and acts only when the simulated match reaches final time. At
 * that point it copies regular and penalty goals for both teams into the cached match data,
 * recomputes the local human player's score and XP, and raises OnMatchDataUpdated. Start must run
 * first: it loads the shared match data from GameplayComponents and caches the local human player,
 * and OnNext dereferences both cached fields.
 */
using MatchDataConverter;
using System;
using UnityEngine;
using MatchSimulator;

//Assegna esito match e nulla piu'. Non fa simulazioni. Si limita ad aggiornare l'esito di un match.
public class EndMatchWatcher : MonoBehaviour, IObserver<Simulator>{
	private FootballMatchData matchData;
	private FootballPlayerData playerData;
	public event Action<FootballMatchData> OnMatchDataUpdated;
	
	void IObserver<Simulator>.OnNext(Simulator simulator) {
		// Notifications with any other status are ignored, so this can fire once per final-time
		// notification received.
		if (simulator.MatchData.Status == StaticConf.MatchStatus.final_time) {
			
			// The cast throws InvalidCastException if the simulator's match data is not a
			// SimulatorMatchData.
			SimulatorMatchData data = (SimulatorMatchData)simulator.MatchData;
			// Team1 is written to the home team index and Team2 to the away team index.
			matchData.Teams[matchData.HomeTeamIndex].Performance.regularGoals = data.TeamGoals[data.Team1];
			matchData.Teams[matchData.AwayTeamIndex].Performance.regularGoals = data.TeamGoals[data.Team2];
			matchData.Teams[matchData.HomeTeamIndex].Performance.penaltyGoals = data.PenaltiesData.TeamPenaltiesGoal[data.Team1];
			matchData.Teams[matchData.AwayTeamIndex].Performance.penaltyGoals = data.PenaltiesData.TeamPenaltiesGoal[data.Team2];
			
			// Score is written before XP is computed, so GetMatchXP receives a performance that
			// already holds the new score.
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
		// Disabling stops Unity's per-frame callbacks, but OnNext is a direct interface call and
		// still runs.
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
		// With no subscribers the event is null, and the call is skipped.
		if (OnMatchDataUpdated != null) {
			OnMatchDataUpdated(matchData);
		}
	}
}; // End of class EndMatchWatcher
