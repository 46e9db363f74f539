/*
 * Persistent holder of a BoxCollider: Awake keeps its object across scene loads, runs
 * DisableUIColliders, which switches the collider on, and disables this behaviour's own updates.
 */
using UnityEngine;

namespace UIMenu {
    public class MenuCollider : MonoBehaviour {

        [SerializeField]
        private BoxCollider col;

        private void Awake( ) {
            DontDestroyOnLoad( gameObject );
            DisableUIColliders( );
            enabled = false;
        }

        public void EnableUIColliders( ) {
            col.enabled = false;
        }

        public void DisableUIColliders( ) {
            col.enabled = true;
        }
    }
}
