/*
 * On entry, wires the match-end page's end button to a new MatchCommentaryExitCommand and shows
 * the page. The page is found by the hash of its name, which is also the key passed to
 * ShowContents.
 */
using FootballManagement;

namespace FSMStates
{
	public sealed class FSMStateMatchEnd : FSMState
	{
		private FSMStateMatchEnd() : base("match_end")
		{
		}
		
		public static FSMState Create()
		{
			return new FSMStateMatchEnd();
		}

		public override void OnEnteringState()
		{
            int pageMatchEndContentId = "PageMatchEndContent".GetHashCode();
            GameCommand cmd = new MatchCommentaryExitCommand();
            UIController.Menu.GetMenuContent<UIMenu.PageMatchEndContent>(pageMatchEndContentId).SetEndMatchButtonCommand(cmd);
            UIController.Menu.ShowContents(new int[]{pageMatchEndContentId});
		}
        public override void OnEnteredState()
        {

        }
		public override void OnLeavingState(){}



	}

}
