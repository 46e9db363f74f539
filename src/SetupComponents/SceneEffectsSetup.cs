/*
 * Configures the stadium's scene effects and watches FSM state changes to switch them when
 * commentary begins. Init subscribes a private observer to the FSM and sets up the
 * SceneEffectsComponent from the stadium's effects ID. Deinit ends the FSM subscription.
 */
namespace SetupComponents {
    using System;
    using UnityEngine;

    public class SceneEffectsSetup : GameSetupComponent {
        /// <summary>
        /// Receives FSM state IDs as ints; when an ID equals the hash of "commentary" and post
        /// effects are enabled, it applies the EndView parameter set to the selected effects.
        /// </summary>
        private class CameraFSMObserver : IObserver<int> {
            private SceneEffectsComponent sceneEffects;

            public CameraFSMObserver() {
                // The component is looked up once, at construction, so GameplayComponents must
                // already hold SceneEffects when Init runs.
                sceneEffects = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects);
            }

            ~CameraFSMObserver() {
                sceneEffects = null;
            }

            public void OnNext(int stateID) {
                if ("commentary".GetHashCode() == stateID) {
                    if (PerformanceManager.PostEffects) {
                        sceneEffects.Selected.SetParamsForEffects("EndView".GetHashCode());
                    }
                }
            }

            public void OnCompleted() {
            }

            public void OnError(Exception exp) {
            }
        }

        private const string nightSuffix = "_Night";

        private CameraFSMObserver observerFSM;
        private IDisposable fsmUnsubscriber;

        private static readonly int id = "SceneEffectsSetup".GetHashCode();
        private SceneEffectsSetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static SceneEffectsSetup Create() {
            return new SceneEffectsSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            observerFSM = new CameraFSMObserver();

            fsmUnsubscriber = FSM.Instance.Subscribe(observerFSM);

            FootballManagement.StadiumConfiguration sConfig = StadiumLoaderAssistant.Instance.GetActiveStadium();
            // The stadium object is fetched only to read its Stadium component and is released at
            // the end of Init.
            Stadium stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium").GetComponent<Stadium>();
            string sceneEffectsID = stadium.EffectsID;
            sceneEffectsID += sConfig.AmbientId == "NIGHT" ? nightSuffix : string.Empty;

            SceneEffectsComponent sceneEffects = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects);
            sceneEffects.SetupSceneEffects(stadium.EffectsID);

            MatchResourcesManager.Instance.ReleaseObject(stadium.gameObject);
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
            // Disposing the handle stops further state IDs from reaching the observer.
            this.fsmUnsubscriber.Dispose();
            this.observerFSM = null;
            this.fsmUnsubscriber = null;
        }
    }
}
