/*
 * Sets up the new-game menu by fetching the PlayerMenuManager, resetting the player and hooking
 * the new-game page's events, then drives the player model and camera from those events.
 * OnEnteringState subscribes the handlers and OnLeavingState unsubscribes the same set, so they
 * fire only while this state is active. The handlers share the playerMenuManager field.
 * OnStepChange picks the camera mode, rotation and controller for each wizard step. The name,
 * number and skin handlers turn the player depending on which way it faces the camera.
 */
using UnityEngine;
using UIMenu;
using GameLogic;

namespace FSMStates
{
	/// <summary>
	/// Game state to handle the new game menu.
	/// Here the control is managed by the PlayerMenuController, that has a reference into the current IPlayerMenu.
	/// In this state the controls are in charge of the new game menu, 
	/// </summary>
	public class FSMStateNewGame : FSMState
	{
		/// <summary>
		/// Set in OnEnteringState and cleared to null in OnLeavingState; every handler below except
		/// OnNewGameCancel dereferences it.
		/// </summary>
		PlayerMenuManager playerMenuManager = null;
		
		private FSMStateNewGame () 
			: base("new_game_menu")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateNewGame();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			playerMenuManager = GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager);
			playerMenuManager.InitPlayer();
			
			playerMenuManager.ResetRotationController();
			
			// No repetir!!!!!!
			var newGameMenu = UIController.Menu.GetMenuContent<PageNewGameContent>("PageNewGameContent".GetHashCode());
			// Surname and number both route to OnNameBaked. Each line here must have a matching
			// removal in OnLeavingState, or re-entering the state adds a second subscription.
			newGameMenu.OnNewGameStart += OnNewGameStart;
			newGameMenu.OnNewGameComplete += OnNewGameComplete;
			newGameMenu.OnNewGameCancel += OnNewGameCancel;
			newGameMenu.OnStepChange += OnStepChange;
			newGameMenu.OnSurnameSet += OnNameBaked;
			newGameMenu.OnNumberSet += OnNameBaked;
			newGameMenu.OnSkinSet += OnSkinSet;
			
			UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfNewGame);
		}
		
		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
			playerMenuManager = null;
			
			var newGameMenu = UIController.Menu.GetMenuContent<PageNewGameContent>("PageNewGameContent".GetHashCode());
			newGameMenu.OnNewGameStart -= OnNewGameStart;
			newGameMenu.OnNewGameComplete -= OnNewGameComplete;
			newGameMenu.OnNewGameCancel -= OnNewGameCancel;
			newGameMenu.OnStepChange -= OnStepChange;
			newGameMenu.OnSurnameSet -= OnNameBaked;
			newGameMenu.OnNumberSet -= OnNameBaked;
			newGameMenu.OnSkinSet -= OnSkinSet;
		}
		
		void SetPlayerView(PlayerCameraManager.PlayerCameraManagerMode cameraMode)
		{
			playerMenuManager.SetPlayerMenuPosition();
			GameplayComponents.Instance.GetObjectComponent<PlayerCameraManager>(StaticConf.GameComponentsID.CameraManager).ChangeMode(cameraMode);
		}
		
		void OnNewGameStart()
		{
			SetPlayerView(PlayerCameraManager.PlayerCameraManagerMode.NGHead);
			playerMenuManager.ShowPlayer();
			
			playerMenuManager.EnableIdleRotation();
		}
		
		void OnNewGameComplete()
		{
			playerMenuManager.HidePlayer();
		}
		
		void OnNewGameCancel()
		{
			GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager).HidePlayer();
		}
		
		void OnNameBaked()
		{
			// Angle in degrees between the player's forward and the camera's forward. For example,
			// a dot of -0.5 gives acos 2.094 rad, which is 120°; that is above 90, so the player
			// is rotated.
			float angleBwTarget = Mathf.Acos(Vector3.Dot(playerMenuManager.PlayerForward, Camera.main.transform.forward)) * Mathf.Rad2Deg;
			
			if(angleBwTarget > 90f)
				playerMenuManager.RotateBackwards();
		}
		
		void OnSkinSet()
		{
			// Same angle as OnNameBaked, but with the opposite test: it rotates only at 90° or
			// less, so a dot of 0.5 (60°) turns the player.
			float angleBwTarget = Mathf.Acos(Vector3.Dot(playerMenuManager.PlayerForward, Camera.main.transform.forward)) * Mathf.Rad2Deg;
			
			if(angleBwTarget <= 90f)
				playerMenuManager.RotateBackwards();
		}
		
		void OnStepChange(int idx)
		{			
			// Steps 0 and 1 disable the menu controller and keep idle rotation, at head and body
			// view. Step 3 is body view with the controller on. Step 2 enables the controller,
			// stops rotation, plays Idle1 and frames the face. Any other index changes nothing.
			switch (idx)
			{
				case 1: 
					playerMenuManager.DisableMenuController();
					playerMenuManager.EnableIdleRotation();	
					SetPlayerView(PlayerCameraManager.PlayerCameraManagerMode.NGBody);
					break;
				case 3: 
					playerMenuManager.EnableMenuController();
					playerMenuManager.EnableIdleRotation();
					SetPlayerView(PlayerCameraManager.PlayerCameraManagerMode.NGBody);
					break;
				case 0: 
					playerMenuManager.DisableMenuController();
					playerMenuManager.EnableIdleRotation();
					SetPlayerView(PlayerCameraManager.PlayerCameraManagerMode.NGHead);
					break;
				case 2: 
					playerMenuManager.EnableMenuController();
					playerMenuManager.DisableIdleRotation();
					playerMenuManager.PlayAnimation(PlayerMenuAnimation.MenuAnimations.Idle1);
					SetPlayerView(PlayerCameraManager.PlayerCameraManagerMode.NGFace);
					break;
			}
		}
	}
}
