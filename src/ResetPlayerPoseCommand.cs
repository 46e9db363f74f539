/*
 * Returns the field's players to their normal state after an action. It enables the AI colliders
 * and turns skinning off across the field, then turns it back on for each object listed in
 * ShootParam.alwaysSkinned. For each of those objects it also samples the default pose and clears
 * the NotInBarrier flag before the command completes.
 */
using UnityEngine;
using AI;

public class ResetPlayerPoseCommand : BaseCommand {
	
	public ResetPlayerPoseCommand () : base () { 
	}
	
	#region methods

	public static ResetPlayerPoseCommand Create() {
		return ScriptableObject.CreateInstance<ResetPlayerPoseCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {

		SoccerPlayingField soccerPlayingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		soccerPlayingField.EnableAIColliders();
		soccerPlayingField.SetSkinnigOff();
		SetAlwaysSkinnedGameObjects();

		commandEndCallback();
		
	}

	private void SetAlwaysSkinnedGameObjects() {
		// A cast with parentheses throws if parameters holds some other type; a null parameter
		// passes through and skips the loop, and null list entries are skipped as well.
		ShootParam shootParam = (ShootParam)this.parameters;
		if (shootParam != null) {
			for (int i = 0; i < shootParam.alwaysSkinned.Count; i++) {
				GameObject curr = shootParam.alwaysSkinned[i];
				if (curr != null) {
					PlayerRenderersCtrl playerRenderers = curr.GetComponent<PlayerRenderersCtrl>();
					playerRenderers.SetSkinned(true);
					SoccerPlayerAnimation soccerPlayerAnimation = curr.GetComponent<SoccerPlayerAnimation>();
					soccerPlayerAnimation.SampleDefaultPose();
					AI.Player soccerPlayer = curr.GetComponent<Player>();
					soccerPlayer.NotInBarrier = false;
				}
			}
		}
	}
	
	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
	
}
