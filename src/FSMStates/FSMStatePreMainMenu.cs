namespace FSMStates
{
	public class FSMStatePreMainMenu : FSMState
	{
		private FSMStatePreMainMenu () 
			: base("pre_main_menu")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStatePreMainMenu();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			// Menu system initialised here, before any content is shown.
			UIController.Menu.Initialize();
			
			// Aca mostramos el background a la espera de cargar
			UIController.Menu.ShowContents("MainBackgroundMenuContent".GetHashCode());
			
			// Moves straight on; this state only prepares the menu and background.
			FSM.Instance.ChangeState("main_menu");
		}
		
		/// <summary>
		/// Method called whe the state has finished just to start.
		/// </summary>
		public override void OnEnteredState()
		{
		}
		
		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
		}
	}
}
