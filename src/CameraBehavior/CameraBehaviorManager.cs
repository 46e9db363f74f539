/*
 * Keeps the camera behaviors keyed by int id and tracks which one is active, so a host can pass
 * its frame callbacks to that one behavior. Load fills the set from the resource folder. String
 * keys reach the same entries through their GetHashCode. SetActiveBehavior sets up the chosen
 * behavior, deactivates the old one and only then records the new id, which every later update
 * call uses. The forwarders index the dictionary directly, so the active id must name a stored
 * behavior when they run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CameraBehavior
{
    [Serializable][ExecuteInEditMode]
    public class CameraBehaviorManager
    {
        [SerializeField]
        private int m_ActiveBh;

        [SerializeField]
        private Dictionary<int, FreeCameraBehavior> behaviorsList;

        public CameraBehaviorManager()
        {
            if(behaviorsList == null)
            {
                behaviorsList = new Dictionary<int, FreeCameraBehavior>();
            }
        }

        public void Load()
        {
            // Calls Destroy on each stored behavior and empties the dictionary, so a reload never
            // keeps entries from an earlier Load, where a repeated ID would make AddBehavior
            // throw.
            Destroy();

            UnityEngine.Object[] l_AllBehaviors = Resources.LoadAll("Conf/Camera/Behaviors");
            foreach(var l_Behavior in l_AllBehaviors)
            {
                FreeCameraBehavior behavior = l_Behavior as FreeCameraBehavior;
                // The asset name becomes the behavior's Name, which
                // CamerasManager.GetAllBehaviorsName reports.
                behavior.Name = l_Behavior.name;
                AddBehavior(behavior);

                m_ActiveBh = behavior.ID;
            }
        }
		   
        /// <summary>
        /// Reading an unknown key gives null instead of throwing; writing adds the entry or
        /// replaces an existing one.
        /// </summary>
        public FreeCameraBehavior this[int key] {
            get {
                FreeCameraBehavior l_Behavior = null;
                if(behaviorsList.ContainsKey(key))
                {
                    l_Behavior = behaviorsList[key];
                }
                return l_Behavior;
            }
            set {
                behaviorsList[key] = value;
            }
        }

        /// <summary>
        /// String keys become ints through GetHashCode, so this["x"] and this["x".GetHashCode()]
        /// reach the same entry.
        /// </summary>
        public FreeCameraBehavior this[string key]
        {
            get
            {
                return this[key.GetHashCode()];
            }
            set
            {
                this[key.GetHashCode()] = value;
            }
        }

        public Dictionary<int, FreeCameraBehavior>.KeyCollection Keys
        {
            get
            {
                return behaviorsList.Keys;
            }
        }

        public FreeCameraBehavior ActiveBehaviour
        {
            get
            {
                return this[m_ActiveBh];
            }
        }

        public void AddBehavior(FreeCameraBehavior behavior)
        {
            // Dictionary.Add throws if another behavior already uses this ID.
            behaviorsList.Add(behavior.ID, behavior);
        }

        public void EditBehaviorKey(int oldKey, int newKey)
        {
            // oldKey must exist, or the lookup throws before anything changes; newKey must be
            // free, because the entry is removed before Add runs.
            FreeCameraBehavior behavior = behaviorsList[oldKey];
            behaviorsList.Remove(oldKey);
            behaviorsList.Add(newKey, behavior);
        }

        public void Remove(int key)
        {
            behaviorsList.Remove(key);
        }

        public void Destroy()
        {
            foreach (var key in behaviorsList.Keys)
            {
                behaviorsList[key].Destroy();
            }
            behaviorsList.Clear();
        }

        public void SetActiveBehavior(string iBhCam, Camera cameraUsed, Action iOnBehaviorEnd, object target)
        {
            SetActiveBehavior(iBhCam.GetHashCode(), cameraUsed, iOnBehaviorEnd, target);
        }
        
        public void SetActiveBehavior(int iBhCam, Camera cameraUsed, Action iOnBehaviorEnd = null, object target = null)
        {
            // The incoming behavior is reset and given its camera, targets and finish callback
            // before activation, so OnActivated can read them. If iBhCam equals the current id,
            // the same behavior is deactivated and then reactivated.
            behaviorsList[iBhCam].Reset();
            behaviorsList[iBhCam].cameraUsed = cameraUsed;
            behaviorsList[iBhCam].SetTargets(target);
            behaviorsList[iBhCam].OnBehaviorFinish = iOnBehaviorEnd;

            // m_ActiveBh still holds the previous id here, which is why it is updated only after
            // both calls.
            behaviorsList[m_ActiveBh].OnDisactivated();
            behaviorsList[iBhCam].OnActivated();
            m_ActiveBh = iBhCam;
        }

        public bool ContainsKey(int key)
        {
            return behaviorsList.ContainsKey(key);
        }
        
        public bool ContainsKey(string key)
        {
            return ContainsKey(key.GetHashCode());
        }

        public void FixedUpdateCameraBehavior()
        {
            // Throws KeyNotFoundException when the active id is not stored, for example after
            // Destroy has emptied the dictionary.
            behaviorsList[m_ActiveBh].FixedUpdate();
        }

        public void UpdateCameraBehavior()
        {
            behaviorsList[m_ActiveBh].Update();
        }

        public void LateUpdateCameraBehavior()
        {
            behaviorsList[m_ActiveBh].LateUpdate();
        }

        public void OnGizmosCameraBehavior()
        {
            behaviorsList[m_ActiveBh].OnGizmos();
        }
    }
}
