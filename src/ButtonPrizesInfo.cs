/*
 * Disables itself in Awake. OnButtonPressed opens the slot machine prizes info page in the menu,
 * and HighLight and Hide set the icon alpha to 1 or 0.3.
 */
using UnityEngine;

public class ButtonPrizesInfo : MonoBehaviour {

	[SerializeField] private UISprite icon;
	
	private float highlightAlpha = 1f;
	private float hideAlpha = 0.3f;
	
	private void Awake() {
		enabled = false;
	}
	
	public void OnButtonPressed() {		
		UIController.Menu.ShowContentsPushUndoAndHideAll (StaticConf.Game.MenuConfiguratorId.ConfBar, "PageInfoSlotMachinePrizesContent".GetHashCode());
	}
	
	public void HighLight() {
		icon.alpha = highlightAlpha;
		
	}
	
	public void Hide() {
		icon.alpha = hideAlpha;
	}
	
	private void OnDestroy() {
		icon = null;
	}
}
