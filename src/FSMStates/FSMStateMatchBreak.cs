/*
 * On each entry, adds a fixed 25 energy through GameInfo and shows BreakContent, which
 * OnLeavingState hides again. Entering twice adds the energy twice.
 */
using FootballManagement;
using GameLogic;

namespace FSMStates
{

	public sealed class FSMStateMatchBreak : FSMState
	{
		private FSMStateMatchBreak() : base("match_break")
		{
		}
		
		public static FSMState Create()
		{
			return new FSMStateMatchBreak();
		}

		public override void OnEnteringState ()
		{
           
			// Recovering energy during the break
			float energyToAdd = 25f;

			GameInfo.AddEnergy(energyToAdd);

            UIController.Menu.ShowContents(new int[] { "BreakContent".GetHashCode() });

		}

		public override void OnLeavingState()
		{
			    UIController.Menu.HideContents(new int[] { "BreakContent".GetHashCode() });
		}
		


	}

}
