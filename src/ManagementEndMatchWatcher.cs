/*
 * Subscribes to an EndMatchWatcher when constructed and passes each updated match data to
 * EndOfMatch.MatchEnded.
 */
using MatchDataConverter;
using UnityEngine;

public class ManagementEndMatchWatcher {

	private EndMatchWatcher endMatchWatcher;
	
	public ManagementEndMatchWatcher(EndMatchWatcher endMatchWatcher) {
		this.endMatchWatcher = endMatchWatcher;
		this.endMatchWatcher.OnMatchDataUpdated += this.HandleMatchEnd;
	}
	
	private void HandleMatchEnd(FootballMatchData data) {
		FootballManagement.EndOfMatch.MatchEnded(data);
	}

	/// <summary>
	/// Until this runs, the watcher's event keeps a reference to this object.
	/// </summary>
	public void Unsubscribe() {
		if(endMatchWatcher != null) { 
			endMatchWatcher.OnMatchDataUpdated -= HandleMatchEnd;
		}
	}
}
