using UnityEngine;

public class ShowHide : MonoBehaviour {
	
	private void Awake() {
		// Hidden until something activates it.
		gameObject.SetActive(false);
	}
	
	public void Tap() {
		// Opens the slot machine page.
		UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, "SlotMachineContent".GetHashCode());
	}
}
