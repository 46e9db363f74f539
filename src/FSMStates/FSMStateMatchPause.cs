/*
 * Hides every menu content except the in-game background and shared navigation bar, then adds the
 * match-pause configuration. OnLeavingState hides only that configuration, so the background stays
 * up.
 */
using UIMenu;
using static StaticConf.Game;

namespace FSMStates
{
	public sealed class FSMStateMatchPause : FSMState
	{
		private FSMStateMatchPause() : base("match_pause")
		{
		}
		
		public static FSMState Create()
		{
			return new FSMStateMatchPause();
		}

		public override void OnEnteringState()
		{
            UIController.Menu.ShowContentsAndHideAll(new int[] { "InGameBackgroundMenuContent".GetHashCode(), "NavBarContentSharedBg".GetHashCode() });
            UIController.Menu.ShowContents(MenuConfiguratorId.ConfMatchPause);
		}

		public override void OnLeavingState()
		{
            UIController.Menu.HideContents(MenuConfiguratorId.ConfMatchPause);
        }
	}

}
