/*
 * Loading behaviour that polls every 0.1 seconds while loading waits, and when loading ends
 * switches the FSM to the "loading_main_menu" state.
 */
using UnityEngine;

namespace Loader
{
    public class DownloadingBehaviour : LoadingBehaviour
    {
        static int behaviourId;
		WaitForSeconds wait = new WaitForSeconds(0.1f);

        /// <summary>
        /// Runs once, on first use of the class (e.g. reading BehaviourID), registering Create
        /// under the name's hash so LoadingBehaviour.Create can build one; Dictionary.Add throws if
        /// that key is already present.
        /// </summary>
        static DownloadingBehaviour()
        {
            behaviourId = "DownloadingBehaviour".GetHashCode();
            LoadingBehaviour.Register.Add(behaviourId, Create);
        }

        public static int BehaviourID { get { return DownloadingBehaviour.behaviourId; } }

        static LoadingBehaviour Create()
        {
            return new DownloadingBehaviour();
        }

        public override void StartOperation()
        {
        }

        public override YieldInstruction OnGoingOperation()
        {
            return wait;
        }

        public override void EndOperation()
        {
            FSM.Instance.ChangeState("loading_main_menu");
        }
    }
}
