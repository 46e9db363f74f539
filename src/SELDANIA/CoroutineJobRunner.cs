/*
 * Holds an id that is set once and reports that id to a callback when the component is destroyed.
 */
using System;
using UnityEngine;

namespace SELDANIA {
    public class CoroutineJobRunner : MonoBehaviour
    {
        public Action<string> OnDestroyed;

        private bool initialized = false;
        private string runnerId = string.Empty;

        /// <summary>
        /// Only the first call stores an id; later calls are ignored, even with a different id.
        /// </summary>
        public void Init(string id)
        {
            if (!initialized)
            {
                runnerId = id;
                initialized = true;
            }
        }

        public string ID { get { return runnerId; } }
        public bool Initialized { get { return initialized; } }

        /// <summary>
        /// If Init never ran, the callback receives the empty string.
        /// </summary>
        public void OnDestroy()
        {
            if (OnDestroyed != null)
            {
                OnDestroyed(runnerId);
            }
        }
    }
}
