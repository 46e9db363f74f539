namespace FSMStates
{
	/// <summary>
	/// Options menu state with no enter or leave work.
	/// </summary>
	public class FSMStateOptions : FSMState
	{
		private FSMStateOptions () 
			: base("options_menu")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateOptions();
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
