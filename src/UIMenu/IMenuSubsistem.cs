/*
 * Reparents this subsystem's object under a parent found by name, then initializes its one menu
 * content and its anchor settings. Destroying the object deallocates that content.
 */
using UnityEngine;
using UIMenu;

namespace UIMenu
{
    public class IMenuSubsistem : MonoBehaviour
    {
        //--------------------------------------------------------------------------
        [SerializeField]
        protected string parentName;
        [SerializeField]
		private IMenuContent menuContent;
		[SerializeField]
        protected IMenuAncorSetting[] menuAnchorSettings;

        //--------------------------------------------------------------------------
        public IMenuSubsistem()
        {
        }

        //--------------------------------------------------------------------------
        private void Awake()
        {
            enabled = false;
        }

		public virtual void InitializeContents()
        {
	        // Local scale, position and rotation are saved and written back because assigning
	        // transform.parent keeps the world transform, which would otherwise change these local
	        // values. An active object named parentName must exist, because the Find result is
	        // used unchecked.
	        Vector3 wScale = gameObject.transform.localScale;
	        Vector3 wPosition = gameObject.transform.localPosition;
	        Quaternion wRotation = gameObject.transform.localRotation;

	        gameObject.transform.parent = (GameObject.Find(parentName)).transform;

	        gameObject.transform.localScale = wScale;
	        gameObject.transform.localPosition = wPosition;
	        gameObject.transform.localRotation = wRotation;
			menuContent.Initialize();
            InitializeAnchors();
        }

        protected void InitializeAnchors()
        {
			// Each anchor setting is initialized after the content. The array must be assigned and
			// free of null entries.
			for (int i = 0; i < menuAnchorSettings.Length; ++i)
			{
				IMenuAncorSetting wMenuAnchorSetting = menuAnchorSettings[i];
				wMenuAnchorSetting.Initialize();
			}
        }
        
        protected void DeallocContents()
        {
			menuContent.Dealloc();
			menuContent = null;
        }

        private void OnDestroy()
        {
            DeallocContents();
        }
    }
}
