/*
 * Menu content that listens for credit updates while it is active, but only if the player had no
 * credits when it was activated. Any update then opens the credits menu configuration.
 * Deactivation always unsubscribes, and removing a handler that was never added leaves the event
 * unchanged.
 */
using FootballManagement;
using UIAnimations;

namespace UIMenu
{
    public class CreditsMessageContent : IMenuContent
    {
        protected override void InternalInitialize() {  }

        protected override void InternalActivate(){ if (!GameLogic.GameInfo.HasCredits()) {  Register();  } }

        protected override void InternalDeactivate() { UnRegister(); }

        protected override bool InternalLoadTextureCondition() 
        { 
            return false; 
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                // When no name is set, the default name is used, and the content id is that
                // string's hash.
                contentIdName = "CreditsMessageContent";
            }
            contentId = contentIdName.GetHashCode();
        }

        public void UnRegister()
        {
            ManagementDataManager.GetInstance().MainPlayer.Data.OnCreditsUpdate -= OnCreditsUpdate;
        }

        public void Register()
        {
            ManagementDataManager.GetInstance().MainPlayer.Data.OnCreditsUpdate += OnCreditsUpdate;
        }

        private void OnCreditsUpdate()
        {
            // Pushes an undo step and hides every other content before showing the credits
            // configuration.
            UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfCredits);
        }

        public override void Dealloc()
        {
            base.Dealloc();
        }
    }
}
