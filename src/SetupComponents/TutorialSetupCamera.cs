/*
 * Switches the gameplay camera into its commentary animation for the tutorial. Init fetches the
 * camera manager from GameplayComponents, activates the behavior keyed by the hash of
 * CommentaryAnimation on Camera.main and enables the behavior manager. It does not call the base
 * ObserversSetup Init, and Deinit is empty, so nothing is undone at teardown.
 */
using UnityEngine;

using GameplayCamera;
using StaticConf;

namespace SetupComponents
{
    public class TutorialSetupCamera : ObserversSetup
    {
        private static readonly int id = "TutorialSetupCamera".GetHashCode();
        public static int ID { get { return id; } }

        private TutorialSetupCamera()
        { }

        public static TutorialSetupCamera Create()
        {
            return new TutorialSetupCamera();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {            
            GameplayCameraManager gameplayCameraManager = GameplayComponents.Instance.GetObjectComponent<GameplayCameraManager>(GameComponentsID.CameraManager);
            gameplayCameraManager.CameraBehaviorManager.behaviorManager.SetActiveBehavior(("CommentaryAnimation").GetHashCode(), Camera.main);
            gameplayCameraManager.CameraBehaviorManager.enabled = true;
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
        }
    }
}
