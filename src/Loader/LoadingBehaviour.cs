/*
 * Base class and factory registry for loading-screen behaviours: each subclass adds a constructor
 * delegate under an int id, and Loading builds one through Create, then drives it through the
 * virtual hooks in a fixed order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Loader
{
    public class LoadingBehaviour 
    {
        public delegate LoadingBehaviour CreateBehaviour();

        private static int callerId = InvalidHash;
        private static Dictionary<int, CreateBehaviour> register = new Dictionary<int, CreateBehaviour>();

        public static Dictionary<int, CreateBehaviour> Register { get { return LoadingBehaviour.register; } }

        const int InvalidHash = -1;

        public virtual void StartOperation() {}
        public virtual YieldInstruction OnGoingOperation() { return null; }
        public virtual void EndOperation() {}

        public virtual void Init(int[] menucontents, params object[] parameters) {}
        public virtual void Init(int[] menucontents, System.Action UILoadingVisibileAction, params object[] parameters) {}
        public virtual void Reset() {}
        public virtual void StartedOperation() {}
        

        /// <summary>
        /// Looks up the factory for bhvId and invokes it; an id never registered throws
        /// KeyNotFoundException, so the subclass's static constructor must already have run.
        /// </summary>
        public static LoadingBehaviour Create(int bhvId, int classCallerId)
        {
            callerId = classCallerId;
            return LoadingBehaviour.register[bhvId]();
        }

        /// <summary>
        /// Puts the recorded caller id back to InvalidHash (-1).
        /// </summary>
        public static void Destroy()
        {
            callerId = InvalidHash;
        }
    }
}
