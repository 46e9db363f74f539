/*
 * Stops rendering the object registered as "Player" through its PlayerConfiguration render flag,
 * returns the object to the resources manager and completes immediately.
 */
using UnityEngine;

public class HidePlayerCommand : BaseCommand {
	
	public HidePlayerCommand () : base () { 
	}
	
	#region methods

	public static HidePlayerCommand Create() {
		return ScriptableObject.CreateInstance<HidePlayerCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {
		
		GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
		player.GetComponent<PlayerConfiguration>().SetRender(false);
		MatchResourcesManager.Instance.ReleaseObject(player);

		commandEndCallback();
		
	}
	#endregion
	
}
