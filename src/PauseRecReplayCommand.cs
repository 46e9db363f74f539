/*
 * Pauses the playing-field animation and the timeline handler's recording, then completes at once.
 * Both components are fetched from GameplayComponents on every execution, so nothing is kept
 * between runs.
 */
using UnityEngine;

public class PauseRecReplayCommand : BaseCommand {
	
	public PauseRecReplayCommand () : base () { 
	}
	
	#region methods

	public static PauseRecReplayCommand Create() {
		return ScriptableObject.CreateInstance<PauseRecReplayCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {

		SoccerPlayingField soccerPlayingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		TimelineHandler timelineHandler = GameplayComponents.Instance.GetObjectComponent<TimelineHandler>(StaticConf.GameComponentsID.TimelineHandler);

		soccerPlayingField.PauseAnimation(true);
		timelineHandler.PauseRecording();

		commandEndCallback();
		
	}
	
	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
	
}
