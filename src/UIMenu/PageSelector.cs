using UnityEngine;

namespace UIMenu
{
    /// <summary>
    /// <para>This is a simple script added to the spriteArrowSelector of the notification bar, this script allowed to
    /// play a swing animation between the two positions of the page selector using the tween position script, to obtain this,
    /// the sprite arrow selector need to have attached the script TweenPosition too </para>
    /// </summary>
    public class PageSelector : MonoBehaviour
    {

        #region Exposed fields
        /// <summary>
        /// Up and down arrows are tweened and faded together; GetAlpha reads the down sprite only,
        /// assuming both share one alpha.
        /// </summary>
        [SerializeField] private UISprite pageSelectorUp;               //UISprite of the page selector
        [SerializeField] private UISprite pageSelectorDown;             //UISprite of the page selector
        [SerializeField] private TweenPosition tweenPosSelectorUp;     //Contain the information to make the tween between the two positions of the page selector
        [SerializeField] private TweenPosition tweenPosSelectorDown;     //Contain the information to make the tween between the two positions of the page selector
        #endregion //End of exposed fields

        /// <summary>
        /// <para>Awake is called on creation, we just disable the script at the beginning to save processing.</para> 
        /// </summary>
        void Awake()
        {
            // Nothing runs per frame here; the tweens drive themselves.
            enabled = false;
        }

        /// <summary>
        /// <para>This method is called when the current open page has been changed, play a forward animation</para>
        /// </summary>
        public void PlayAnimationOpen()
        {
            //Play the forward animation, true for positive direction
            this.tweenPosSelectorUp.Play(true);
            this.tweenPosSelectorDown.Play(true);
        }
        /// <summary>
        /// <para>Intended to be used in exiting open state.</para>
        /// </summary>
        public void PlayAnimationClose()
        {
            //Play the backward animation, false for negative direction
            this.tweenPosSelectorUp.Play(false);
            this.tweenPosSelectorDown.Play(false);
        }

        /// <summary>
        /// Set the alpha to the current sprite
        /// </summary>
        /// <param name="alpha">Alpha value</param>
        public void SetAlpha(float alpha)
        {
            this.pageSelectorDown.alpha = alpha;
            this.pageSelectorUp.alpha = alpha;
        }

        /// <summary>
        /// Gets the alpha value
        /// </summary>
        /// <returns>Alpha value</returns>
        public float GetAlpha()
        {
            return this.pageSelectorDown.alpha;
        }

        // avoiding memory leaks
        void OnDestroy()
        {
            pageSelectorDown = null;
            pageSelectorUp = null;            
        }

    }
}
