/*
 * Controls a shop button's locked look and its label. LockButton shows the lock sprite and
 * disables the collider; ResetSpriteButton reverses both and also shows the background sprite.
 */
using UnityEngine;

namespace UIMenu
{
    public class ButtonShop : MonoBehaviour
    {
        [SerializeField]
        private UISprite spriteBGDx;

        [SerializeField]
        private UILabel labelInfo;

        [SerializeField]
        private UISprite spriteLockDx;

        private void Awake()
        {
            // Disabling the component only stops its per-frame callbacks; the public methods still
            // work.
            this.enabled = false;
        }

        public void LockButton()
        {
            collider.enabled = false;
            spriteLockDx.enabled = true;
        }

        public void ResetSpriteButton()
        {
            collider.enabled = true;
            spriteBGDx.enabled = true;
            spriteLockDx.enabled = false;
        }

        public void SetLabelText(string labelText)
        {
            // The text is upper-cased, so a null string throws.
            labelInfo.text = labelText.ToUpper();
        }
        
        public UILabel GetLabel()
        {
        	return this.labelInfo;
        }
    }
}
