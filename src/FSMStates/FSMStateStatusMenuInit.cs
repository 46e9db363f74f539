namespace FSMStates
{
	/// <summary>
	/// Shows the ascent page, then hands over to the game menu.
	/// </summary>
	public class FSMStateStatusMenuInit : FSMState
	{
		private FSMStateStatusMenuInit () 
			: base("status_menu_init")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateStatusMenuInit();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			// Page is opened before ChangeState, so game_menu's entry runs after it.
			AscentElemConfigurator.Instance.GoToAscentPage();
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
