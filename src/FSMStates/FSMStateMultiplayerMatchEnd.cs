/*
 * Works like the single-player match end, except the end button's command changes to the
 * multiplayerMatch_end_recap state, where the local player's stats are written to the game mode
 * data.
 */
using FootballManagement;

namespace FSMStates
{
	public sealed class FSMStateMultiplayerMatchEnd : FSMState
	{
		private FSMStateMultiplayerMatchEnd() : base("multiplayerMatch_end")
		{
		}
		
		public static FSMState Create()
		{
			return new FSMStateMultiplayerMatchEnd();
		}

		public override void OnEnteringState()
		{
            int pageMatchEndContentId = "PageMatchEndContent".GetHashCode();
            GameCommand cmd = new ChangeStateCommand("multiplayerMatch_end_recap");
            UIController.Menu.GetMenuContent<UIMenu.PageMatchEndContent>(pageMatchEndContentId).SetEndMatchButtonCommand(cmd);
            UIController.Menu.ShowContents(new int[]{pageMatchEndContentId});
		}
        public override void OnEnteredState()
        {

        }
		public override void OnLeavingState(){}

	}

}
