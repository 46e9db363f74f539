/*
 * Base for shop item widgets. It stores an item's id, type, index, atlas, sprite, shipping time
 * and skip price, applies money and gold discounts to prices, and runs a scale-up and scale-down
 * highlight. SetInfo, called from a subclass, records the sprite name that SetUpAtlas later
 * applies, so SetInfo must come first. Discounts are fractions kept until HideDiscount zeroes
 * both. The discount label shows whichever setter last received a positive value.
 */
using UnityEngine;
using FootballManagement;

namespace UIMenu
{
    public class ItemShop : MonoBehaviour
    {
        #region Protected
        [SerializeField]
        protected UISprite spriteItem;

        /// <summary>
        /// Fractions of the price to remove, such as 0.25 for a quarter off. Neither setter limits
        /// them, and a value of 1 gives a price of 0.
        /// </summary>
        protected float discountMoneyValue;

        protected float discountGoldValue;

        private bool isScaledUp;

        private Vector3 scaleUp;
        #endregion

        #region Components
        [SerializeField]
        private GameObject discountContainer;

        [SerializeField]
        private UILabel discountVal;
        #endregion

        #region Params
        private string id = string.Empty;
        private string atlasName;
        private string spriteName;
        private PlayerItemType playerItemType;
        private int index;
        private int shippingTime;
        private int skipShippingPrice;
        #endregion
        
        #region Initialization
        private void Awake()
        {
            scaleUp = new Vector3(1.6f, 1.6f, 1f);
            // The sprite is shown at twice its authored width and height.
            spriteItem.width *= 2;
            spriteItem.height *= 2;
            discountContainer.SetActive(false);
            // Subclasses hook in through InternalAwake after the defaults are set and before the
            // component is disabled.
            this.InternalAwake();
            enabled = false;
        }

        protected virtual void InternalAwake()
        {
        }

        protected void SetInfo(string spriteItemName, PlayerItemType playerItemType, int index, string atlasName, string id, int ishippingTime, int iskipShippingPrice)
        {
            this.playerItemType = playerItemType;
            this.index = index;
            this.atlasName = atlasName;
            this.id = id;
            this.skipShippingPrice = iskipShippingPrice;
            this.shippingTime = ishippingTime;
            this.spriteName = spriteItemName;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reads the sprite's current name, which stays as authored until SetUpAtlas applies the
        /// name stored by SetInfo.
        /// </summary>
        public string SpriteItemName
        {
            get
            {
                return spriteItem.spriteName;
            }
        }
        
        public PlayerItemType GetPlayerItemType
        {
        	get{return this.playerItemType;}
        }
        
        public int SkipShippingPrice
        {
        	get{return this.skipShippingPrice;}
        }

        public int ShippingTime
        {
        	get {return shippingTime;}
        }
        #endregion

        #region Utils
        protected int GetMoneyPriceWithDiscount(int moneyPrice)
        {
            float moneyPriceFloat = moneyPrice;
            // Truncates toward zero: 250 with a 0.25 discount gives 250 * 0.75 = 187.5, returned
            // as 187.
            int moneyPriceDiscounted = (int)(moneyPriceFloat * (1f - this.discountMoneyValue));
            return moneyPriceDiscounted;
        }

        protected int GetGoldPriceWithDiscount(int goldPrice)
        {
            float goldPriceFloat = goldPrice;
            // Same rounding as the money price: 10 gold at 0.25 off gives 7.5, returned as 7.
            return (int)(goldPriceFloat * (1f - this.discountGoldValue));
        }
        #endregion

        #region Setters
        public string ID
        {
            get
            {
                return this.id;
            }
        }

        public void SetUpAtlas(UIAtlas atlas)
        {
            spriteItem.atlas = atlas;
            spriteItem.spriteName = this.spriteName;
        }

        public void PlayAnimationScaleUp()
        {
            // isScaledUp flips as soon as a tween starts, so repeated calls are ignored. A
            // scale-down during a running scale-up starts a new 0.2 second tween back to scale
            // one.
            if(!isScaledUp)
            {
                TweenScale.Begin(this.gameObject, 0.2f, scaleUp);
                isScaledUp = true;
            }
        }

        public void PlayAnimationScaleDown()
        {
            if(isScaledUp)
            {
                TweenScale.Begin(this.gameObject, 0.2f, Vector3.one);
                isScaledUp = false;
            }
        }
        #endregion

        #region Getters
        public string GetAltasName()
        {
            return this.atlasName;
        }

        public void SetUnlockColor()
        {
            spriteItem.color = new Color(1, 1, 1, 1);
        }

        public void SetLockColor()
        {
            // Locked items are drawn dim grey and mostly transparent; SetUnlockColor restores
            // white at full alpha.
            float alpha = 0.3529412f;
            spriteItem.color = new Color(alpha, alpha, alpha, 0.1f);
        }


        public int Index
        {
            get
            {
                return this.index;
            }
        }
        #endregion

        #region Discount
        public void SetMoneyDiscount(float val)
        {
            this.discountMoneyValue = val;

            // A zero or negative value still stores the discount but leaves the label text
            // unchanged; 0.25 shows "25%".
            if (val > 0)
            {
                int realVal = (int)(val * 100f);
                discountVal.text = realVal.ToString() + "%";
            }   
        }

        public void SetGoldDiscount(float val)
        {
            this.discountGoldValue = val;

            if (val > 0)
            {
                int realVal = (int)(val * 100f);
                discountVal.text = realVal.ToString() + "%";
            }   
        }

        /// <summary>
        /// True while either discount is positive; HideDiscount makes it false by zeroing both.
        /// </summary>
        public bool CheckDiscountAvailability()
        {
            return this.discountMoneyValue > 0 || discountGoldValue > 0;
        }

        public void ShowDiscount()
        {
            // Showing does not check CheckDiscountAvailability, so the caller decides whether a
            // discount exists.
            discountContainer.SetActive(true);
            discountVal.alpha = 1.0f;
        }

        public void HideDiscount()
        {
            discountContainer.SetActive(false);
            discountVal.alpha = 0.0f;
            // Hiding also clears both stored discounts, so later price calls return the full price
            // until a setter runs again.
            this.Reset();
        }

        private void Reset()
        {
            this.discountGoldValue = this.discountMoneyValue = 0;
        }
        #endregion

        #region Destroy
        private void OnDestroy()
        {
            spriteItem = null;
        }
        #endregion
    }
}
