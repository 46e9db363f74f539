using FootballManagement;
using UnityEngine;
using Utils;

namespace UIMenu
{
    public class PagePowerUpSelectorContent : IMenuContent
    {
        #region Properties

        public SkillType powerFeatSkill = SkillType.POWER_FEAT;
        public SkillType tecniqueFeatSkill = SkillType.TECHNIQUE_FEAT;

        /// <summary>
        /// Sets the method called when a shot button is pressed.
        /// </summary>
        public System.Action<ShootPowerUp> ButtonPressed
        {
            set { btPressed = value; }
        }

        #endregion // Properties

        #region Modifiable in Inspector

        [SerializeField] private UISprite bananaShootSprite; // white if available
        [SerializeField] private UISprite powerShootSprite; // white if available
        [SerializeField] private UISliderAnalogToDigital powerUpSlider;

        /// <summary>
        /// UI Slider background.
        /// Used to update the UI by the manager through CheckButtonEnabled().
        /// </summary>
        [SerializeField] private UISprite powerUpSliderBG;
        [SerializeField] private UISprite powerUpSliderVL;
        public float timeOut = 4f;
        #endregion // Modifiable in Inspector

        #region Private fields

        /// <summary>
        /// If bar is loaded, buttons works.
        /// </summary>
        bool bananaShootEnabled;
        bool powerShootEnabled;

        PowerUpBarLogic barLogic;
        System.Action<ShootPowerUp> btPressed;
        float time;

        #endregion // Private variables

        #region IMenuContent_Impls

        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("PagePowerUpSelectorContent");
        }
        
        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PagePowerUpSelectorContent", OnTextureLoadRequestCompleted);
        }
        
        protected override void InternalInitialize()
        {
            powerUpSlider.Init();

            // The bar calls ToBarUpdate whenever it changes, which keeps the slider and the
            // buttons in step with the bar.
            barLogic = GameplayComponents.Instance.GetObjectComponent<PowerUpBarLogic>(StaticConf.GameComponentsID.PowerUpBarLogic);
            barLogic.ToUpdate = ToBarUpdate;
            powerUpSlider.ValueNow = barLogic.Value01;

            UpdateUI();
        }

        /// <summary>
        /// Updates the ui. 
        /// Shows each shot button only if the player has that power.
        /// Hide the powerBar if no power still available.
        /// </summary>
        private void UpdateUI()
        {
            // some powers may have been taken by the player
            int curveLevel = ManagementDataManager.GetInstance().MainPlayer.PowerShotLevel;
            int bananaLevel = ManagementDataManager.GetInstance().MainPlayer.CurveShotLevel;
            // Bar dimming depends only on owning powers, not on the bar's current charge.
            bool isPowerDefault = curveLevel == 0 && !ManagementDataManager.GetInstance().MainPlayer.HasSingleUsePowerShot;
            bool isCurveDefault = bananaLevel == 0 && !ManagementDataManager.GetInstance().MainPlayer.HasSingleUseCurveShot;
            bool isNoPower = isCurveDefault && isPowerDefault;

            powerShootSprite.transform.parent.gameObject.SetActive(!isPowerDefault);
            bananaShootSprite.transform.parent.gameObject.SetActive(!isCurveDefault);

            // if user has no tech skill, the bar will be useless; adeguate user interface
            SetBarActive(!isNoPower);
        }

        /// <summary>
        /// Update the UI.
        /// Update the bar value.
        /// Update the button state (selectable/notselectable)
        /// </summary>
        void ToBarUpdate()
        {
            // update graphic slider
            powerUpSlider.Value = barLogic.Value01;
            // check button enabled
            CheckButtonEnabled();
        }

        /// <summary>
        /// Enable/Disable the bar to relfect user propensity to shoot.
        /// </summary>
        public void SetBarActive(bool iOnOff)
        {
            if (iOnOff)
            {
                ActivateBar();
            }
            else
            {
                DisactivateBar();
            }
        }

        /// <summary>
        /// Activate the bar.
        /// Set opacity to max.
        /// </summary>
        void ActivateBar()
        {
            powerUpSliderBG.alpha = 1.0f;
            powerUpSliderVL.alpha = 1.0f;
        }

        /// <summary>
        /// Disactivate the bar.
        /// Set opacity less than max.
        /// </summary>
        void DisactivateBar()
        {
            // When dimmed, the background stays faintly visible while the value sprite is fully
            // hidden.
            powerUpSliderBG.alpha = 0.4f;
            powerUpSliderVL.alpha = 0.0f;
        }

        protected override void InternalActivate()
        {
            UpdateUI();
            // DeselectItems also refreshes the enabled state, so the buttons match the bar at the
            // moment the page is shown.
            DeselectItems();

            gameObject.SetActive(true);
        }

        public void OnCurvePressed()
        {
            PlayClick();

            // If bar is active, can press curve shot button!.
            if (bananaShootEnabled)
            {
                DeselectItems();
                // Half alpha on the other button marks which shot was chosen.
                powerShootSprite.alpha = 0.5f;

                // A single-use perk is spent instead of bar charge, so the bar is consumed only
                // when no perk is held.
                if (!ManagementDataManager.GetInstance().MainPlayer.HasSingleUseCurveShot)
                {
                    barLogic.ConsumeBar(ShootPowerUp.BananaShoot);
                }
                btPressed(ShootPowerUp.BananaShoot);
            }
        }

        public void OnPowerPress()
        {
            PlayClick();

            // If bar is active, can press power shot button!.
            if (powerShootEnabled)
            {
                DeselectItems();
                bananaShootSprite.alpha = 0.5f;

                if (!ManagementDataManager.GetInstance().MainPlayer.HasSingleUsePowerShot)
                {
                    barLogic.ConsumeBar(ShootPowerUp.PowerShoot);
                }
                btPressed(ShootPowerUp.PowerShoot);
            }
        }

        private void DeselectItems()
        {
            bananaShootSprite.alpha = powerShootSprite.alpha = 1.0f;
            CheckButtonEnabled();
        }

        /// <summary>
        /// A shot counts as available if the bar allows it or a single-use perk exists.
        /// </summary>
        private void CheckButtonEnabled()
        {
            // enable each shot if player has a single-use perk or, otherwise, the bar
            // allows it.
            bool enabledBan = barLogic.IsPowerUpUsable(ShootPowerUp.BananaShoot) ||
                ManagementDataManager.GetInstance().MainPlayer.HasSingleUseCurveShot;
            bool enabledPow = barLogic.IsPowerUpUsable(ShootPowerUp.PowerShoot) ||
                ManagementDataManager.GetInstance().MainPlayer.HasSingleUsePowerShot;
            bool enabled = enabledBan || enabledPow;
            if (enabled)
            {
                // The level-up sound plays only when some shot is available and an availability
                // flag changed. Losing one shot while the other stays available also triggers it.
                if (bananaShootEnabled != enabledBan ||
                    powerShootEnabled != enabledPow)
                {
                    GameFXManager.Instance.Play("xpFull_levelUp");
                }
            }
            // The flags are stored after the comparison so that the next call detects the next
            // change.
            bananaShootEnabled = enabledBan;
            powerShootEnabled = enabledPow;
            bananaShootSprite.color = bananaShootEnabled? Color.white : Color.grey;
            powerShootSprite.color = powerShootEnabled? Color.white : Color.grey;
        }

        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "PagePowerUpSelectorContent";
            }
            contentId = contentIdName.GetHashCode();
        }
        
        #endregion // IMenuContent_Impls

    }
}
