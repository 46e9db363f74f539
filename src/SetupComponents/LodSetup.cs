/*
 * Initialises or deinitialises every LodComponent under the ball, both goalkeepers, the player,
 * and all teammates and opponents, using the main camera. ApplyActionOnLod fetches those objects
 * from MatchResourcesManager, runs one per-object routine over them with a per-component action,
 * and then releases the objects. Init passes InitLod and Deinit passes DeinitLod through the same
 * path.
 */
namespace SetupComponents {
    using System.Collections.Generic;
    using UnityEngine;

    public class LodSetup : GameSetupComponent {
        /// <summary>
        /// This is the signature of the per-object routine; the params array lets one call take a
        /// single object or a whole team.
        /// </summary>
        private delegate void ActionOnLodDelegate(Camera iCam, System.Action<LodComponent, Camera> iActionLod, params GameObject[] objWithLod);

        private static readonly int id = "LodSetup".GetHashCode();
        private LodSetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static LodSetup Create() {
            return new LodSetup();
        }

        private void ApplyActionOnLod(ActionOnLodDelegate iAction, System.Action<LodComponent, Camera> iActionLod) {
            List<GameObject> teammates = MatchResourcesManager.Instance.GetAllObjectsByTag("Teammate");
            List<GameObject> opponents = MatchResourcesManager.Instance.GetAllObjectsByTag("Opponent");
            GameObject goalkeeper = MatchResourcesManager.Instance.GetObjectByID("Goalkeeper");
            GameObject goalkeeperTeammate = MatchResourcesManager.Instance.GetObjectByID("GoalkeeperTeammate");
            GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
            GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");

            // Camera.main is read on every call, so Init binds the components to whichever camera
            // is the main one at that moment.
            Camera cam = Camera.main;
            iAction(cam, iActionLod, ball);
            iAction(cam, iActionLod, goalkeeperTeammate);
            iAction(cam, iActionLod, goalkeeper);
            iAction(cam, iActionLod, player);
            iAction(cam, iActionLod, teammates.ToArray());
            iAction(cam, iActionLod, opponents.ToArray());

            // Each object fetched above is handed back to MatchResourcesManager after the actions
            // run.
            MatchResourcesManager.Instance.ReleaseObject(ball);
            MatchResourcesManager.Instance.ReleaseObject(teammates.ToArray());
            MatchResourcesManager.Instance.ReleaseObject(opponents.ToArray());
            MatchResourcesManager.Instance.ReleaseObject(goalkeeper);
            MatchResourcesManager.Instance.ReleaseObject(goalkeeperTeammate);
            MatchResourcesManager.Instance.ReleaseObject(player);
        }

        private void ActionOnLod(Camera iCam, System.Action<LodComponent, Camera> iActionLod, params GameObject[] objWithLod) {
            for (int j = 0; j < objWithLod.Length; j++) {
                // Null entries are skipped, so one lookup that yields null does not stop the
                // others.
                if (objWithLod[j] != null) {
                    // Inactive children are searched too, so components on hidden objects are
                    // still initialised and deinitialised.
                    List<LodComponent> lodsTeam = FindTools.GetComponentsInChildrenEvenIfInactive<LodComponent>(objWithLod[j].transform);

                    for (int i = 0; i < lodsTeam.Count; ++i) {
                        iActionLod(lodsTeam[i], iCam);
                    }
                }
            }
        }

        private void InitLod(LodComponent iLod, Camera iCam) {
            iLod.Init(iCam);
        }

        private void DeinitLod(LodComponent iLod, Camera iCam) {
            iLod.Deinit();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            ApplyActionOnLod(ActionOnLod, InitLod);
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
            ApplyActionOnLod(ActionOnLod, DeinitLod);
        }
    }
}
