/*
 * Registers a loading behaviour whose hooks all do nothing, so it only gives Loading something to
 * drive.
 */
using UnityEngine;

namespace Loader
{
    public class PreloadingBehaviour : LoadingBehaviour
    {
        static int behaviourId;

        static PreloadingBehaviour()
        {
            behaviourId = "PreloadingBehaviour".GetHashCode();
            LoadingBehaviour.Register.Add(behaviourId, Create);
        }

        public static int BehaviourID 
        { 
            get 
            { 
                return PreloadingBehaviour.behaviourId; 
            } 
        }

        static LoadingBehaviour Create()
        {
            return new PreloadingBehaviour();
        }

        public override void StartOperation()
        {
        }

        /// <summary>
        /// Yielding null in a Unity coroutine waits a single frame, so Loading's wait loops check
        /// their condition every frame with this behaviour.
        /// </summary>
        public override YieldInstruction OnGoingOperation()
        {
            return null;
        }

        public override void EndOperation()
        {
        }
    }
}
