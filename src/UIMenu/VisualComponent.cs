/*
 * Base class for menu and popup components that MenuController registers and queries. It holds the
 * content id used as the registry key, an active flag MenuController reads to find visible
 * contents, and a hidden-by-popup flag that keeps a content out of undo snapshots. The activate,
 * deactivate and load hooks do nothing by default, and the count hooks return zero.
 */
using UnityEngine;

namespace UIMenu {
    public abstract class VisualComponent : MonoBehaviour {

        public delegate void ChangeStateCallback( );

        protected bool readyToShow;
        protected bool readyToLoadTexture;
        bool isActive;
        protected int contentId;
        protected bool removeTexture;
        protected bool hasHidedFromPopUp;
        public string contentIdName;

        public ChangeStateCallback OnChangeStateFinished;

        protected bool hasAnimationEnter;
        protected bool hasAnimationExit;
        protected int[] previousActiveContents;

        protected VisualComponent( ) {

        }

        /// <summary>
        /// Writes the same field that IsActive reads, and is the only setter for the active flag.
        /// </summary>
        public bool IS_ACTIVE {
            get {
                return isActive;
            }
            set {
                isActive = value;
            }
        }

        virtual public int CountDeactivateContent( ) {
            return 0;
        }

        virtual public void DeactivateContent( ) {

        }

        virtual public int CountActivateContent( ) {
            return 0;
        }

        virtual public void ActivateContent( ) {

        }

        virtual public void UnLoadRequest( ) {

        }

        virtual public int CountLoadRequest( ) {
            return 0;
        }

        virtual public void LoadRequest( ) {

        }

        /// <summary>
        /// Both return true unconditionally in this class and are not virtual.
        /// </summary>
        public bool CanNotifyAppearWithoutAnimationEnter( ) {
            return true;
        }
        public bool CanNotifyDisappearWithoutAnimationExit( ) {
            return true;
        }

        virtual protected void ContentExecutionFinished( ) {
        }

        public int GetContentId( ) {
            return contentId;
        }

        public string GetContentIdName( ) {
            return contentIdName;
        }

        public bool IsActive {
            get {
                return isActive;
            }
        }

        public void SetHasHidedFromPopUp( bool hasHided ) {
            hasHidedFromPopUp = hasHided;
        }

        public bool GetHasHidedFromPopUp( ) {
            return hasHidedFromPopUp;
        }

        /// <summary>
        /// Clears the name and previous-content references; MenuSubsistem calls it on every content
        /// when it is destroyed.
        /// </summary>
        public virtual void Dealloc( ) {
            contentIdName = null;
            previousActiveContents = null;
        }
    }
}
