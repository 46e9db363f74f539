namespace FSMStates
{
	/// <summary>
	/// Game others apps menu state.
	/// </summary>
	public class FSMStateOtherGames : FSMState
	{
		private FSMStateOtherGames () 
			: base("other_games_menu")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateOtherGames();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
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
