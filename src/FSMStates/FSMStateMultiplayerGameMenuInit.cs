using UIMenu;

namespace FSMStates
{
	/// <summary>
	/// The menu multiplayer game inicialization
	/// </summary>
	public class FSMStateMultiplayerGameMenuInit : FSMState
	{
		private FSMStateMultiplayerGameMenuInit () 
			: base("multiplayer_game_menu_init")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateMultiplayerGameMenuInit();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			FSM.Instance.ChangeState("game_menu");
            // Runs after ChangeState so the game menu's entry does not override this page.
            UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfPageMultiplayerMatchesSendData);
		}

		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
		}
	}
}
