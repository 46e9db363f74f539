/*
 * Helpers that open the credits menu suited to the current state and hand a callback to the stat
 * bar's credit animation.
 */
using UnityEngine;

namespace Utils
{
	public static class UI
	{
		public static void OnShopRequest ()
		{
			// Outside the game_menu state, the in-game credits configuration is shown instead.
			if (FSM.Instance.CurrentStateHash == "game_menu".GetHashCode()) {
				UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfCredits);
			} else {
				UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfCreditsGame);
			}
		}
		
		public static void DecreaseCreditAnimation (UIMenu.StatBarContent.AnimationEndDelegate callBack)
		{
			
			UIMenu.StatBarContent statContent = UIController.Menu.GetMenuContent<UIMenu.StatBarContent> ("StatBarContent".GetHashCode ());
			
			statContent.animationCreditsFinished = callBack;
			
		}
		
	}
}
