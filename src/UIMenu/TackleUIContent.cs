/*
 * Shows a coloured hit marker at a world position projected onto the UI for a fixed time in
 * unscaled seconds. ShowUI places and shows the sprite and re-enables the component. Update counts
 * the time and hides the marker after hideTimer seconds, then disables itself. Activation starts
 * with the marker hidden.
 */
using UnityEngine;
using UIAnimations;

namespace UIMenu
{
    public class TackleUIContent : IMenuContent
    {
        public UITexture hitSprite;
        /// <summary>
        /// Seconds of real time the marker stays visible.
        /// </summary>
        public float hideTimer = 1f;
        private float timeCounter = 0;

        #region Monobehaviour


        protected override void InternalInitialize()
        {
        }

        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            enabled = true;
            HideUI();
        }

        protected override void InternalStart()
        {
            enabled = true;
        }

        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
            enabled = false;
        }

        #endregion

        #region IMenuContent methods

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "TackleUIContent";
            }

            contentId = contentIdName.GetHashCode();
        }

        #endregion

        public void ShowUI(Vector3 position, bool success)
        {
            // Converts through viewport coordinates: the world point goes through the main camera,
            // then the current UI camera maps it back to UI world space. z is flattened to 0.
            Vector3 pos = Camera.main.WorldToViewportPoint(position);
            Vector3 newScreenTouchPos = UICamera.currentCamera.ViewportToWorldPoint(pos);
            newScreenTouchPos.z = 0;
            hitSprite.transform.position = newScreenTouchPos;
            hitSprite.alpha = 1;
            if (success)
            {
                hitSprite.color = Color.green;
            }
            else
            {
                hitSprite.color = Color.red;
            }
            // A new hit restarts the full hideTimer countdown even if a marker is already showing.
            timeCounter = 0;
            enabled = true;
        }

        public void HideUI()
        {
            hitSprite.alpha = 0;
        }

        private void Update()
        {
            if (Time.timeScale > 0f)
            {
                // Dividing by timeScale gives real time, for example deltaTime 0.01 at timeScale
                // 0.5 adds 0.02. While timeScale is 0 the count pauses.
                timeCounter += Time.deltaTime / Time.timeScale;
                if (timeCounter >= hideTimer)
                {
                    HideUI();
                    enabled = false;
                }
            }
        }
    }
}
