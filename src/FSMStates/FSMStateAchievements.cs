namespace FSMStates
{
	/// <summary>
	/// Game achievements menu state.
	/// </summary>
	public class FSMStateAchievements : FSMState
	{
		private FSMStateAchievements () 
			: base("achievements_menu")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateAchievements ();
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
