/*
 * Opens the main menu's navigation bar on page 6 and locks it until the main player's contract is
 * signed or not signed. When the menu reports it has finished, the state moves to game_menu.
 */
using UnityEngine;
using FootballManagement;

namespace FSMStates
{
	public class FSMStateOffersMenuInit : FSMState
	{
		private FSMStateOffersMenuInit () 
			: base("offers_menu_init")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateOffersMenuInit();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			UIMenu.MenuController menuController = UIController.Menu;
			// ReadyToChangeState removes itself on the first OnMenuFinished, whatever the
			// requestId, so only one state change happens.
			menuController.OnMenuFinished += ReadyToChangeState;
			
			menuController.StoreState("main_menu");
			UIMenu.NavBarContent navBar = menuController.GetMenuContent<UIMenu.NavBarContent>("NavBarContentHome".GetHashCode());
			
			
			navBar.SetInitialPageToShow(6);
			navBar.LockNavigationBar();
			
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += HandleOnContractUpdate;

		}


		void HandleOnContractUpdate (PlayerData.ContractChangeType nContractChange, PlayerContract contract)
		{
			// Other contract change types leave the bar locked and keep this handler subscribed.
			if (nContractChange == PlayerData.ContractChangeType.NotSigned || nContractChange == PlayerData.ContractChangeType.Signed)
			{
				UIMenu.NavBarContent navBar = UIController.Menu.GetMenuContent<UIMenu.NavBarContent>("NavBarContentHome".GetHashCode());
				navBar.UnlockNavigationBar();

				FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate -= HandleOnContractUpdate;
			}
		}
		
		void ReadyToChangeState(string requestId)
		{
			UIController.Menu.OnMenuFinished -= ReadyToChangeState;
			FSM.Instance.ChangeState("game_menu");
		}

		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
		}
	}
}
