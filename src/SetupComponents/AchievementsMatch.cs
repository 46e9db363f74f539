/*
 * Game setup component that, for one match, attaches four achievement trackers to the match
 * simulator and removes them afterwards. Init creates each tracker, subscribes it to
 * setupData.simulator while keeping the returned IDisposable, and starts it; Deinit stops each
 * tracker, disposes its subscription and clears its field. The trackers exist only if the
 * connector was connected when Init ran.
 */
using System;
using UnityEngine;

namespace SetupComponents {
    public class AchievementsMatch : GameSetupComponent {

        /// <summary>
        /// Hash of the type name, computed once at class initialization; string hash codes are not
        /// guaranteed stable across runtimes or processes, so ID identifies the component only
        /// within one run.
        /// </summary>
        private static readonly int id = "AchievementsMatch".GetHashCode();

        public static int ID {
            get {
                return id;
            }
        }

        private Achievements.PerformsPassInMatch5 performsPassInMatch5 = null;
        private IDisposable performsPassInMatch5Disposable = null;

        private Achievements.PerformsPassInMatch10 performsPassInMatch10 = null;
        private IDisposable performsPassInMatch10Disposable = null;

        private Achievements.PerformsAssistInMatch1 performsAssistInMatch1 = null;
        private IDisposable performsAssistInMatch1Disposable = null;

        private Achievements.PerformsAssistInMatch3 performsAssistInMatch3 = null;
        private IDisposable performsAssistInMatch3Disposable = null;

        private AchievementsMatch() {

        }

        /// <summary>
        /// The constructor is private, so instances come only from Create.
        /// </summary>
        public static AchievementsMatch Create() {
            return new AchievementsMatch();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            // Achievements
            if (AchievementConnector.Instance.IsConnected) {
                performsPassInMatch5 = Achievements.PerformsPassInMatch5.Create();
                // The returned IDisposable is the only handle for detaching the tracker from the
                // simulator, so it is kept for Deinit.
                performsPassInMatch5Disposable = setupData.simulator.Subscribe(performsPassInMatch5);
                // Start follows Subscribe, so the tracker is attached to the simulator before it
                // begins.
                performsPassInMatch5.Start();

                performsPassInMatch10 = Achievements.PerformsPassInMatch10.Create();
                performsPassInMatch10Disposable = setupData.simulator.Subscribe(performsPassInMatch10);
                performsPassInMatch10.Start();

                performsAssistInMatch1 = Achievements.PerformsAssistInMatch1.Create();
                performsAssistInMatch1Disposable = setupData.simulator.Subscribe(performsAssistInMatch1);
                performsAssistInMatch1.Start();

                performsAssistInMatch3 = Achievements.PerformsAssistInMatch3.Create();
                performsAssistInMatch3Disposable = setupData.simulator.Subscribe(performsAssistInMatch3);
                performsAssistInMatch3.Start();
            }
        }

        /// <summary>
        /// Mirrors Init and tears down the trackers only if they exist, since they exist only if
        /// Init ran while connected.
        /// </summary>
        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
            // Achievements
            if (performsPassInMatch5 != null) {
                // Each tracker is halted with Stop before its simulator subscription is disposed.
                performsPassInMatch5.Stop();
                performsPassInMatch5Disposable.Dispose();
                // Clearing this guard field makes a second Deinit skip the whole block.
                performsPassInMatch5 = null;

                performsPassInMatch10.Stop();
                performsPassInMatch10Disposable.Dispose();
                performsPassInMatch10 = null;

                performsAssistInMatch1.Stop();
                performsAssistInMatch1Disposable.Dispose();
                performsAssistInMatch1 = null;

                performsAssistInMatch3.Stop();
                performsAssistInMatch3Disposable.Dispose();
                performsAssistInMatch3 = null;
            }
        }
    }
}
