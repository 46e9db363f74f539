/*
 * Unpauses the playing-field animation with PauseAnimation(false) and completes at once; unlike
 * PauseRecReplayCommand, it makes no call on the timeline handler.
 */
using UnityEngine;

public class ResumeRecReplayCommand : BaseCommand {
	
	public ResumeRecReplayCommand () : base () { 
	}
	
	#region methods

	public static ResumeRecReplayCommand Create() {
		return ScriptableObject.CreateInstance<ResumeRecReplayCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {

		SoccerPlayingField soccerPlayingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		soccerPlayingField.PauseAnimation(false);

		commandEndCallback();
		
	}
	
	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
	
}
