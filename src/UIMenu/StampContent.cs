/*
 * Shows a stamp popup that callers can place, tint and fill with title and description texts. Once
 * AnimationFinished runs, a coroutine waits displayDuration seconds of scaled time and then asks
 * the menu to hide this content by its id. Deactivation fires the OnFinished callback once. It
 * then restores the position captured at initialization and resets displayDuration to 0, so each
 * showing needs its duration and callback set again.
 */
using UnityEngine;
using System.Collections;

namespace UIMenu
{
    public class StampContent : IMenuContent
    {
	    [SerializeField] private ParticleSystem particle;
        [SerializeField] private Animation stampAnimation;
        [SerializeField] private UILabelLocalized labelDesc;
        [SerializeField] private UILabelLocalized labelTitle;
        [SerializeField] private UISprite background;

        /// <summary>
        /// Position captured in InternalInitialize; InternalDeactivate restores it after
        /// SetTargetPos has moved the stamp.
        /// </summary>
        private Vector3 initPos;
        private System.Action onFinished;

        /// <summary>
        /// Write-only; the stored callback is consumed by RaiseCallback on the next deactivation.
        /// </summary>
        public System.Action OnFinished
        {
            set { onFinished = value; }
        }

        /// <summary>
        /// Seconds to keep the stamp after AnimationFinished; InternalDeactivate resets it to 0.
        /// </summary>
        public float displayDuration = 0;

        #region Monobehaviour

        protected override void InternalInitialize ()
        {
            initPos = gameObject.transform.position;
        }

        protected override void InternalActivate ()
        {
			this.gameObject.SetActive(true);
        }

        protected override void InternalDeactivate()
        {
			this.gameObject.SetActive(false);
            // The callback runs while the object is already inactive but before the position
            // reset, so it still sees the target position.
            RaiseCallback();
            gameObject.transform.position = initPos;
            displayDuration = 0;
        }

        #endregion

        #region IMenuContent methods
        
        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "StampContent";
            }
            contentId = contentIdName.GetHashCode();
        }
        
        #endregion
		
        private void PlayParticle()
        {
            // Turns off menu UI colliders for the duration of the effect.
            UIController.Menu.DisableUIColliders();
            GameFXManager.Instance.Play("reward5");
            particle.Play();
        }

        private void AnimationFinished()
        {
            StartCoroutine(OnDisplayFinished());
        }

        /// <summary>
        /// Waits with scaled Time.deltaTime; with displayDuration 0 the loop never runs, so the
        /// content is hidden in the same frame the coroutine starts.
        /// </summary>
        private IEnumerator OnDisplayFinished()
        {
            float time = 0f;
            while (time < displayDuration)
            {
                yield return null;
                time += Time.deltaTime;
            }
            UIController.Menu.HideContents(contentId);
        }

        public void SetColor(Color c)
        {
            // Tints both the particle start colour and the background sprite with the same colour.
            particle.startColor = c;
            background.color = c;
        }

        public void SetTitleText(string text)
        {
            labelTitle.text = text;
        }

        public void SetDescText(string text)
        {
            labelDesc.text = text;
		}

        public void SetTargetPos(Vector3 pos)
        {
            gameObject.transform.position = pos;
        }

        private void RaiseCallback()
        {
            // Clearing the delegate after invoking it means each assigned callback fires at most
            // once.
            if (onFinished != null)
            {
                onFinished();
                onFinished = null;
            }
        }

        public bool IsAnimationPlaying()
        {
            // Reports false when no Animation is assigned instead of failing.
            return stampAnimation != null && stampAnimation.isPlaying;
        }
    }
}
