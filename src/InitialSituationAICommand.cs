/*
 * Hands its own completion callback to the playing field's initial-situation simulation, so the
 * command ends only when that simulation calls back rather than inside Execute_pv.
 */
using UnityEngine;
using AI;

public class InitialSituationAICommand : BaseCommand {

	/// <summary>
	/// Length passed to the simulation, 2 by default, and editable per asset as a public field.
	/// </summary>
	public float simulationTime = 2f;
	
	public InitialSituationAICommand () : base () { 
	}
	
	#region methods

	public static InitialSituationAICommand Create() {
		return ScriptableObject.CreateInstance<InitialSituationAICommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {

		SoccerPlayingField soccerPlayingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		soccerPlayingField.SimulateActionInitialSituation(commandEndCallback, simulationTime);

	}

	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
}
