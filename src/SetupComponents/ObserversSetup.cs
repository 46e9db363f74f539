/*
 * Base for setup components that subscribe observers. Init starts an empty list of subscription
 * handles, subclasses add to it through AddUnsubscriber, and Deinit disposes every handle in
 * insertion order and then drops the list.
 */
namespace SetupComponents {
    using System.Collections.Generic;
    using System;

    public abstract class ObserversSetup : GameSetupComponent {
        private List<IDisposable> unsubscribers;

        protected ObserversSetup() {
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            unsubscribers = new List<IDisposable>();
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
            for (int i = 0; i < unsubscribers.Count; ++i) {
                unsubscribers[i].Dispose();
            }
            unsubscribers.Clear();
            unsubscribers = null;
        }

        /// <summary>
        /// Valid only between Init and Deinit, while the list exists.
        /// </summary>
        protected void AddUnsubscriber(IDisposable unsubscriber) {
            unsubscribers.Add(unsubscriber);
        }
    }
}
