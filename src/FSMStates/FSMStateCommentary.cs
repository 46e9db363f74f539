/*
 * Shows the in-game background, then adds the commentary menu configuration on entry. Leaving does
 * nothing, so both stay visible until another state hides them.
 */
using static StaticConf.Game;

namespace FSMStates
{
    using UIMenu;

    public sealed class FSMStateCommentary : FSMState
    {
        private FSMStateCommentary()
            : base("commentary")
        {
        }

        public static FSMState Create()
        {
            return new FSMStateCommentary();
        }

        public override void OnEnteringState ()
        {
            UIController.Menu.ShowContents(new int[] { "InGameBackgroundMenuContent".GetHashCode() });
            UIController.Menu.ShowContents(MenuConfiguratorId.ConfCommentary);
        }

        public override void OnLeavingState ()
        {}
    }
}
