/*
 * Stamp widget that jumps to an assigned final transform, takes a color, and plays a record or a
 * normal animation. ShowMessage needs SetFinalTransform to have been called first, since it copies
 * that transform's local position, rotation and scale. A record stamp hides its info label until
 * ShowRecordText shows it and plays the particle. AnimationFinished restores renderer-based
 * culling and enables the base Update timer.
 */
using UnityEngine;

namespace UIMenu
{
    public class UIInGameStamp : InGameMessageInterface
    {
        [SerializeField]
        private Color[] colors;
        [SerializeField]
        private UISprite stampSprite;

		private readonly string ANIM_RECORD = "InGameRecordStamp";
		private readonly string ANIM_NORMAL = "InGameStamp";

		private int curColorIndex = 0;
        private bool useExternalColor = false;
        private Color externalColor = new Color();

        protected override void InternalInitialize()
        {
            initPos = transform.localPosition;
        }
        
        public override void ShowMessage(string messageAnimKey)
        {
            isActive = true;
            isAnimating = true;

            transform.localPosition = finalTransform.localPosition;
            transform.localRotation = finalTransform.localRotation;
            transform.localScale = finalTransform.localScale;
            SetupColor();

            PlayAnimation();
            GameFXManager.Instance.Play("inGameMsg");
        }

        public override void ShowMessage(string info, string val, string msgTime, string messageAnimKey)
        {
            labelInfo.text = LanguageLabelManager.Instance().GetText(info).ToUpper();
            labelValue.text = val;
            ShowMessage(messageAnimKey);
		}

        public void PlayAnimation()
        {
			// AlwaysAnimate keeps the clip playing even when the renderers are off screen;
			// AnimationFinished switches it back.
			anim_enter.cullingType = AnimationCullingType.AlwaysAnimate;
            
			// The record clip is used only if it exists; otherwise a record plays the normal clip,
			// still in gold.
			if (isRecord && anim_enter[ANIM_RECORD] != null) {
				// Record
				labelInfo.alpha = 0;

				// Rewinding to time 0 and enabling the state restarts a clip that may still be
				// playing.
				anim_enter[ANIM_RECORD].time = 0;
				anim_enter[ANIM_RECORD].enabled = true;
				anim_enter.Play(ANIM_RECORD);
			} else {
				// Normale
				anim_enter[ANIM_NORMAL].time = 0;
				anim_enter[ANIM_NORMAL].enabled = true;
				anim_enter.Play(ANIM_NORMAL);
			}
        }


        private void PlayParticle()
        {
			GameFXManager.Instance.Play("reward5");
            particle.Play();
        }

        private void ShowRecordText()
        {
            labelInfo.alpha = 1;
			PlayParticle();
        }

        private void SetupColor()
        {
            // A record uses gold for this stamp.
            if (isRecord)
            {
                externalColor = StaticConf.Game.UIColorPreset.stampGoldColor;
                useExternalColor = true;
            }
            // An external color from SetMessageColor or a record applies to one show only, since
            // the flag is cleared after use.
            if (useExternalColor)
            {
                stampSprite.color = externalColor;
                particle.startColor = externalColor;
                labelInfo.effectColor = externalColor;
                labelValue.color = externalColor;
                useExternalColor = false;
            }
            else
            {
                // Int Range excludes the upper bound, so the last color is never picked; 4 colors
                // give indexes 0 to 2.
                curColorIndex = UnityEngine.Random.Range(0, colors.Length - 1);
                stampSprite.color = colors[curColorIndex];
                particle.startColor = colors[curColorIndex];
				labelInfo.effectColor = colors[curColorIndex];
                labelValue.color = colors[curColorIndex];
            }
        }

        protected override void AnimationExitFinished()
        {
            // Enabling starts the base Update countdown, which hides the stamp after showTime.
            enabled = true;
        }

        private void AnimationFinished()
        {
            anim_enter.cullingType = AnimationCullingType.BasedOnRenderers;
            AnimationExitFinished();
        }

        protected override void InternalReset()
        {
            // Restores the local position captured at initialization.
            transform.localPosition = initPos;
        }

        public override void SetMessageColor(Color col)
        {
            useExternalColor = true;
            externalColor = col;
        }
    }
}
