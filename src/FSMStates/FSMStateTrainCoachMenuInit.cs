namespace FSMStates
{
	/// <summary>
	/// Opens the status menu on the coach relationship grid, then hands over to the game menu.
	/// </summary>
	public class FSMStateTrainCoachMenuInit : FSMState
	{
		
		private FSMStateTrainCoachMenuInit () 
			: base("train_coach_menu_init")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateTrainCoachMenuInit();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			UIController.Menu.GetMenuContent<UIMenu.NavBarContent>("NavBarContentHome".GetHashCode()).
				SetInitialPageToShow(3);
			
			UIController.Menu.StoreState("main_menu");
			
			// ------------------------------------------------------
			// Relaciï¿½n emotiva con DT
			// ------------------------------------------------------
			OnLowCoachRelationshipPressed();
			
			FSM.Instance.ChangeState("game_menu");
		}

		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
		}
		
		void OnLowCoachRelationshipPressed()
		{
			UIMenu.PageStatusMenuContent content = UIController.Menu.GetMenuContent<UIMenu.PageStatusMenuContent>("PageStatusMenuContent".GetHashCode());
			
			// The grid must be chosen before the page is shown.
			content.SetContentGridToShow(StaticConf.Game.MenuConfiguratorId.ConfStatus, "PageRelationContent");
			
			UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar,
				"PageStatusMenuContent".GetHashCode(),
				"NavBarContentSharedBg".GetHashCode());
		}
	}
}
