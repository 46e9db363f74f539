/*
 * Root of a menu subsystem prefab: InitializeContents parents it under the object named
 * parentName, resets its local scale and position, initializes each serialized content and then
 * its anchors. When the object is destroyed, it deallocates and releases every content.
 */
using UnityEngine;

namespace UIMenu {
    public class MenuSubsistem : IMenuSubsistem {

        [SerializeField]
        private IMenuContent[] menuContents;

        private void Awake( ) {
            enabled = false;
        }

        public override void InitializeContents( ) {
            gameObject.transform.parent = GameObject.Find( parentName ).transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;

            for( int index = 0; index < menuContents.Length; index++ ) {
                IMenuContent menuContent = menuContents [index];
                menuContent.Initialize( );
            }
            InitializeAnchors( );
        }

        protected void DeallocContents( ) {
            for( int index = 0; index < menuContents.Length; index++ ) {
                menuContents [index].Dealloc( );
                menuContents [index] = null;
            }
            menuContents = null;
        }

        void OnDestroy( ) {
            DeallocContents( );
        }
    }
}
