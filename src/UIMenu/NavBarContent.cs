/*
 * Base content for screens with a navigation bar and an energy bar. Activation plays an entry
 * sound, resets the navigation bar, calls the InternalNavBarActivate hook and binds the energy bar
 * to the main player's energy. Deactivation calls the InternalNavBarDeactivate hook, hides the
 * object and unbinds. Subclasses add behavior through the two hooks, and the public methods
 * forward page selection and locking to the navigation bar.
 */
using UnityEngine;
using UIMenu;
using FootballManagement;

namespace UIMenu
{
    public class NavBarContent : IMenuContent
    {
    	[SerializeField]
        protected NavigationBar navBar;

        [SerializeField]
        private UISliderAnimation energyBar;

        protected PlayerData currPlayerData;

        public bool InitOnAwake = true;
        
        /// <summary>
        /// Static, so every nav bar content shares one cooldown: the time until which the entry
        /// sound is not replayed.
        /// </summary>
        private static float timeAudioFXends = MATH_CONSTANT.FLOAT_ZERO;

        protected virtual void InternalNavBarActivate()
        {
        }

        protected virtual void InternalNavBarDeactivate()
        {
        }

        protected override void InternalInitialize()
        {
            if (InitOnAwake) 
            {
                navBar.Initialize();
            }
        }

        protected override void InternalActivate()
        {
            // The sound plays only if the object was hidden and the cooldown has passed. After
            // playing at Time.time 10 the cooldown ends at 10.94, so a call at 10.5 gives 10.94 -
            // 10.5 = 0.44, which is not below epsilon, and stays silent.
            if (!gameObject.activeSelf && (timeAudioFXends - Time.time < MATH_CONSTANT.FLOAT_EPSILON))
            {
                GameFXManager.Instance.Play("menuEnter");
                timeAudioFXends = Time.time + 0.94f;
            }
            
            gameObject.SetActive(true);
            navBar.ResetNavigationBar();
            InternalNavBarActivate();
            InitEnergy();
        }

        protected override void InternalPreAnimationExit()
        {
            // Uses the same cooldown as activation, but here the sound plays only while the object
            // is still shown.
            if (gameObject.activeSelf && (timeAudioFXends - Time.time < MATH_CONSTANT.FLOAT_EPSILON))
            {
                GameFXManager.Instance.Play("menuEnter");
                timeAudioFXends = Time.time + 0.94f;
            }
        }

        protected override void InternalDeactivate()
        {
            DisableContent();
            gameObject.SetActive(false);
            UnSubscribeEvents();
        }

        /// <summary>
        /// Runs the deactivation hook without hiding the object or unsubscribing from energy
        /// updates.
        /// </summary>
        protected override void InternalInitialDeactivate()
        {
            DisableContent();
        }

        private void DisableContent()
        {
            InternalNavBarDeactivate();
        }

        public void SetInitialPageToShow(int nPage)
        {
            navBar.SetInitialPageToShow(nPage);
        }

        public void SetInitialPageToShow(string key)
        {
            navBar.SetInitialPageToShow(key);
        }

        public void SetInitialPageToShowWithContentId(string contentid)
        {
            navBar.SetInitialPageToShowWithContentId(contentid);
        }

        public void MoveToPage(string menuContent)
        {
            PlayClick();
            navBar.MoveToPage(menuContent);
        }

        public void LockNavigationBar()
        {
            if (navBar != null)
            {
                navBar.Lock();
            }
        }

        public void UnlockNavigationBar()
        {
            if (navBar != null)
            {
                navBar.UnLock();
            }
        }
        #region energy

        /// <summary>
        /// Init Energy
        /// </summary>
        protected void InitEnergy()
        {
            currPlayerData = ManagementDataManager.GetInstance().MainPlayer.Data;
            // Energy from 0 to 100 maps to the 0–1 bar. The subscription made here on each
            // activation is balanced by the unsubscribe in InternalDeactivate.
            energyBar.ValueNow = currPlayerData.Stats.energy/100f;
            SubscribeEvents();
        }

        /// <summary>
        /// Unsubscribe all events
        /// </summary>
        protected void UnSubscribeEvents()
        {        
            // Null until the first activation, so a Deactivate or Dealloc before then skips the
            // removal.
            if (currPlayerData != null)
            {
                currPlayerData.OnEnergyUpdate -= OnEnergyUpdate;
            }
        }

        /// <summary>
        /// Register all events
        /// </summary>
        protected void SubscribeEvents()
        {
            currPlayerData.OnEnergyUpdate += OnEnergyUpdate;
        }

        /// <summary>
        /// when energy is updated
        /// </summary>
        private void OnEnergyUpdate()
        {
            energyBar.Value = currPlayerData.Stats.energy/100f;
        }

        #endregion

        public override void Dealloc()
        {
            UnSubscribeEvents();
            base.Dealloc();
        }
    }
}
