/*
 * Text message widget that plays a keyed enter animation and shows labels for info, value and
 * time. The text overload of ShowMessage fills the labels and starts the particle, then runs the
 * key-only ShowMessage, which marks the widget active and animating and plays the enter clip and
 * sound. AdjustPostion tweens a message that is shown and no longer animating down by one
 * background height plus padding.
 */
using UnityEngine;

namespace UIMenu
{
    public class UIInGameMessage : InGameMessageInterface 
    {
        #region serializable fields
        [SerializeField]
        private UILabel labelTimeVal;
        [SerializeField]
        private UILabel labelTime;
        [SerializeField]
        private UISprite spriteBG;

        #endregion

		#region const fields 
		
		private const string MESSAGE_KEY_SUFFIX = "Message_Anim_";

		#endregion
		

		#region public fields

        public TweenPosition animAdjustMessage;
        
        #endregion

        #region private fields

        private float animAdjustDuration = 0.3f;
        private float hPadding;

        private Vector3 initPosShield;

        #endregion

        #region protected methods

        protected override void InternalInitialize()
        {
            initPos = transform.localPosition;
	        // Padding is a tenth of the background height, e.g. 8 for a height of 80.
	        hPadding = spriteBG.localSize.y / 10f;
        }

		public override void ShowMessage(string messageAnimKey)
		{
			isActive = true;
            isAnimating = true;
		    // The key is upper-cased and prefixed, so "goal" looks up Message_Anim_GOAL; a missing
		    // state falls back to the default clip.
		    string animKey = MESSAGE_KEY_SUFFIX + messageAnimKey.ToUpper();
		    if (anim_enter[animKey] != null)
		    {
                anim_enter.Play(animKey);
		    }
		    else
		    {
                anim_enter.Play();
		    }

            GameFXManager.Instance.Play("inGameMsg");
		}

		public override void ShowMessage(string info, string val, string msgTime, string messageAnimKey)
		{
            labelInfo.text = LanguageLabelManager.Instance().GetText(info).ToUpper();
            labelValue.text = val;
			// Hides the time label when no time is given, which the manager sends for a match time
			// of 0.
			labelTime.alpha = (msgTime == string.Empty) ? 0 : 1;
			labelTimeVal.text = msgTime;
			particle.Play();
			
			ShowMessage(messageAnimKey);
		}

		#endregion

        #region public methods
        public override void AdjustPostion()
        {
            if (isActive && !isAnimating)
            {
                // Keeps x and z and lowers y by height plus padding, so a height of 80 at y 0
                // moves to -88.
                Vector3 translation =  Vector3.right * transform.localPosition.x + (transform.localPosition.y + -1 * (hPadding + (spriteBG.localSize.y))) * Vector3.up + Vector3.forward * transform.localPosition.z;
                animAdjustMessage.from = transform.localPosition;
                animAdjustMessage.to = translation;
                animAdjustMessage.duration = animAdjustDuration;
                animAdjustMessage.enabled = true;
                animAdjustMessage.ResetToBeginning();
                animAdjustMessage.Play(true);
            }
        }

        protected override void InternalReset()
        {
            animAdjustMessage.enabled = false;
        }

		public override void HideMessages()
		{
			ResetMessage();
			// ResetMessage leaves position alone, so the start position is restored here.
			this.transform.localPosition = initPos;
		}

        #endregion

        #region external methods
        #endregion

        #region delegate methods

		public void StopAnimationWithAnimation()
		{
			ResetMessage();
		}

		private void PlayParticleGoal()
		{
			particle.Play();
		}

        #endregion
    }
}
