/*
 * Sets up match-wide services when a match session starts and removes them when it ends. Init
 * turns on combined player mode, wraps the shared end-match watcher, starts a life-events
 * listener, sets the in-game background to the active stadium, subscribes a momentum evaluator to
 * the simulator and hands the main camera to two FSM states. Deinit undoes these steps and passes
 * null as the camera.
 */
namespace SetupComponents {
    using UnityEngine;

    public class GenericMatchSetup : GameSetupComponent {
        private ManagementEndMatchWatcher managementEndMatchWatcher;
        private LifeEvents.LifeEventsMatchListener lifeEventsMatchListener;

        private MomentumEvaluator momentumEvaluator;
        private System.IDisposable momentumDisposable;

        private static readonly int id = "GenericMatchSetup".GetHashCode();

        private GenericMatchSetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static GenericMatchSetup Create() {
            return new GenericMatchSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            PlayerManager.Instance.SetCombined(true);
            managementEndMatchWatcher = new ManagementEndMatchWatcher(setupComponents.endMatchWatcher);

            lifeEventsMatchListener = new LifeEvents.LifeEventsMatchListener();
            lifeEventsMatchListener.Init();

            var content = UIController.Menu.GetMenuContent<UIMenu.InGameBackgroundContent>("InGameBackgroundMenuContent".GetHashCode());
            // If the background content is missing from the menu, the background is left
            // unchanged.
            if (content != null) {
                content.SetBackground(StadiumLoaderAssistant.Instance.GetActiveStadium().StadiumId);
            }

            momentumEvaluator = new MomentumEvaluator();
            momentumEvaluator.Init(setupData.simulator);
            // The returned handle is kept so Deinit can end the subscription; Deinit relies on
            // Init having run, because otherwise this field is null.
            momentumDisposable = setupData.simulator.Subscribe(momentumEvaluator);

            InitStatesWithCamera(setupComponents.mainCamera);
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
            managementEndMatchWatcher.Unsubscribe();
            lifeEventsMatchListener.Reset();
            managementEndMatchWatcher = null;
            lifeEventsMatchListener = null;

            momentumDisposable.Dispose();
            momentumEvaluator = null;

            // Passing null clears the camera that the action and competition-won states hold.
            InitStatesWithCamera(null);
        }

        private void InitStatesWithCamera(Camera mainCamera) {
            // Both lookups are cast to concrete state types; if either state is missing,
            // SetSceneCamera is called on null and the loop throws.
            FSMStateWithCamera[] stateWithCamera = {
                (FSMStates.FSMStateAction)FSM.Instance.System.GetStateByStateID("action"),
				(FSMStates.FSMStateCheckCompetitionWon)FSM.Instance.System.GetStateByStateID("check_competition_won")
            };
            for (int stateId = 0; stateId < stateWithCamera.Length; stateId++) {
                stateWithCamera[stateId].SetSceneCamera(mainCamera);
            }
        }
    }
}
