/*
 * Match action state that picks the menu layout from what is scheduled and shows the scene camera
 * on entry. On exit it hides the menus and camera again, depending on the same schedules.
 */
namespace FSMStates
{
    public sealed class FSMStateAction : FSMStateWithCamera
    {
        private FSMStateAction() : base("action")
        {
        }

        public static FSMState Create()
        {
            return new FSMStateAction();
        }

        public override void OnEnteringState()
        {
            // Training takes precedence over tutorial: when a training of either kind and a
            // tutorial are both scheduled, the training layout is shown.
            if (ScheduledEnhancedTraining.Instance.IsScheduled || ScheduledChallengeTraining.Instance.IsScheduled)
            {
                UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfMatchActionTraining);
            }
            else if (ScheduledTutorial.Instance.IsTutorialScheduled)
            {
                UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfMatchActionTutorial);
            }
            else
            {
                UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfMatchAction);
            }
            ActivateSceneCamera(true);
        }

        public override void OnLeavingState()
        {
            if (!ScheduledEnhancedTraining.Instance.IsScheduled && !ScheduledChallengeTraining.Instance.IsScheduled)
            {
                UIController.Menu.HideAll();
            }
            // During a tutorial the camera is left on after leaving.
            if (!ScheduledTutorial.Instance.IsTutorialScheduled)
            {
                ActivateSceneCamera(false);
            }
        }
    }
}
