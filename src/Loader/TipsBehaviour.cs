/*
 * Loading behaviour that puts a chosen texture and menu contents on the UILoading object, calls an
 * optional action once loading has started, polls every 0.1 seconds, and clears the texture at the
 * end. Loading calls Init, then StartOperation, StartedOperation a frame later, OnGoingOperation
 * while it waits, and EndOperation last.
 */
using UnityEngine;

namespace Loader
{
    public class TipsBehaviour : LoadingBehaviour
    {
        static int behaviourId;
        UIMenu.UILoading loadUI = null;
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        string spriteName = string.Empty;
        int[] menucontentsToShow = null;
        System.Action UILoadingVisibileAction = null;

        static TipsBehaviour()
        {
            behaviourId = "TipsBehaviour".GetHashCode();
            LoadingBehaviour.Register.Add(behaviourId, Create);
        }

        public static int BehaviourID { get { return TipsBehaviour.behaviourId; } }

        static LoadingBehaviour Create()
        {
            return new TipsBehaviour();
        }

        /// <summary>
        /// The first extra parameter is cast to string and becomes the texture name; Loading always
        /// passes one, so the else branch is reached only by other callers.
        /// </summary>
        public override void Init(int[] menucontents, params object[] parameters)
        {
            loadUI = GameObject.Find("UILoading").GetComponent<UIMenu.UILoading>();

            if (parameters.Length > 0)
            {
                spriteName = (string) parameters[0];
            }
            else if (loadUI != null && spriteName != string.Empty)
            {
                spriteName = "splash-1";
            }

            menucontentsToShow = menucontents;       
        }

        /// <summary>
        /// Runs the plain Init first, then keeps the action so StartedOperation can invoke it.
        /// </summary>
        public override void Init(int[] menucontents, System.Action UILoadingVisibileAction, params object[] parameters)
        {
            Init(menucontents, parameters);
            this.UILoadingVisibileAction = UILoadingVisibileAction;
        }

        /// <summary>
        /// Does nothing when no UI was found or the texture name is empty, e.g. SetBehaviour with
        /// texName "" leaves the loading screen unchanged.
        /// </summary>
        public override void StartOperation()
        {
			if(loadUI != null && spriteName != string.Empty)
            {
                loadUI.SetUILoadingVisibileAction(UILoadingVisibileAction);
				loadUI.SetLoadingTexture(spriteName);
                loadUI.SetMenuContentsToShow(menucontentsToShow);
            }
        }

        public override void StartedOperation()
        {
            if (UILoadingVisibileAction != null)
            {
                UILoadingVisibileAction.Invoke();
            }
        }

        public override YieldInstruction OnGoingOperation()
        {
            return wait;
        }

        /// <summary>
        /// Passing null clears the loading texture once the wait and any scene load are done.
        /// </summary>
        public override void EndOperation()
        {
			if (loadUI != null)
            {
				loadUI.SetLoadingTexture(null);
            }
        }

        public override void Reset()
        {
        }
    }
}
