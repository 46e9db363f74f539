/*
 * Disables all training watchers, stops the components of any training setup stored in ShootParam,
 * clears that reference and completes at once.
 */
using UnityEngine;

public class ResetTrainSetupCommand : BaseCommand {
	
	public ResetTrainSetupCommand () : base () { 
	}
	
	#region methods

	public static ResetTrainSetupCommand Create() {
		return ScriptableObject.CreateInstance<ResetTrainSetupCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {

        TrainingWatchers trainingWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher);
        trainingWatcher.DisableAll();

		ShootParam param = this.parameters as ShootParam;
		if (param.trainingSetup != null) {
			param.trainingSetup.StopComponents();
			// Once the reference is cleared, a second run finds null and does not stop the same
			// setup again.
			param.trainingSetup = null;
		}
		commandEndCallback();
		
	}
	
	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
	
}
