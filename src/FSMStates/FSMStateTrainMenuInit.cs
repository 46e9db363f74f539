/*
 * Prepares the main-menu training page. It stores main_menu, sets the nav bar to page 4 and
 * readies the player model: it initialises it, turns its renderers off, shows it through
 * PlayerMenuManager and uses the MenuBody camera. It then switches to game_menu and shows the
 * training page with the continue-menu configuration.
 */
namespace FSMStates
{
	public class FSMStateTrainMenuInit : FSMState
	{
		
		private FSMStateTrainMenuInit () 
			: base("train_menu_init")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateTrainMenuInit();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			// Preparamos player
			GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager).SetPlayerMenuPosition();
			
			UIController.Menu.StoreState("main_menu");
			
			UIController.Menu.GetMenuContent<UIMenu.NavBarContent>("NavBarContentHome".GetHashCode()).
				SetInitialPageToShow(4);
			
			PreparePlayer();
			
			// The training contents are shown only after the switch to game_menu, so they are the
			// last contents set.
			FSM.Instance.ChangeState("game_menu");
			
			UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfContinueMenu,
				"PageTrainingContent".GetHashCode());
		}

		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
		}
		
		void PreparePlayer()
		{
			PlayerMenuManager playerMenuManager = GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager);
			
			// InitPlayer and ResetRotationController run before the menu controller is enabled, in
			// the same order as in the new-game state.
			playerMenuManager.InitPlayer();
			
			playerMenuManager.ResetRotationController();
			
			playerMenuManager.EnableMenuController();
			
			// Ocultamos render player
			UnityEngine.GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
			// Rendering is turned off directly on the player's PlayerConfiguration, then
			// PlayerMenuManager positions the player again and calls ShowPlayer.
			player.GetComponent<PlayerConfiguration>().SetRender(false);
			MatchResourcesManager.Instance.ReleaseObject(player);
			
			// Preparamos player
			GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager).SetPlayerMenuPosition();
			GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager).ShowPlayer();
			
			GameplayComponents.Instance.GetObjectComponent<PlayerCameraManager>(StaticConf.GameComponentsID.CameraManager).ChangeMode(PlayerCameraManager.PlayerCameraManagerMode.MenuBody);
		}
	}
}
