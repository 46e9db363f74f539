namespace UIMenu
{
    using FootballManagement;

    using UnityEngine;

    /// <summary> 
    /// Represents the continue menu stadium content.
    /// </summary> 
    public class PageContinueMenuStadiumContent : IMenuContent
    {
        /// <summary> 
        /// The custom table swapper.
        /// </summary> 
        [SerializeField]
        private CustomTablesSwapper customTableSwapper;

        /// <summary> 
        /// Back command.
        /// </summary> 
        private GameCommand undoCommand;

        /// <summary> 
        /// Sets the UndoCommand property.
        /// </summary> 
        public GameCommand UndoCommand
        {
            set
            {
                this.undoCommand = value;
            }
        }

        /// <summary> 
        /// Unload atlas.
        /// </summary> 
        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("PageContinueMenuStadiumContent");
        }

        /// <summary> 
        /// Load atlas.
        /// </summary> 
        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PageContinueMenuStadiumContent", this.OnTextureLoadRequestCompleted);
        }

        /// <summary> 
        /// Init.
        /// </summary> 
        protected override void InternalInitialize()
        {
            this.Register();
            this.customTableSwapper.Init();
            // Sets the default back action; an assignment made through UndoCommand before this
            // runs is overwritten here.
            this.undoCommand = new MainMenuCommand();
        }

        /// <summary> 
        /// Start.
        /// </summary> 
        protected override void InternalStart()
        {
        }

        /// <summary> 
        /// Activate.
        /// </summary> 
        protected override void InternalActivate()
        {
            StatBarBackButtonMenuContent statBar = (UIController.Menu).GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode());
            
            // The shared back button is pointed at this page's undo command while the page is
            // active; InternalDeactivate clears it again.
            statBar.ExitCommand = this.undoCommand;

            System.Collections.Generic.Dictionary<string, int> lifeEventsComparation = new System.Collections.Generic.Dictionary<string, int>();
            lifeEventsComparation.Add("storyline_tutorial_intro", 3);
            // The page only becomes visible once the storyline check passes for step 3 of the
            // intro tutorial; otherwise activation leaves it hidden.
            bool checkProgress = LifeEvents.LifeEventsCheck.CheckStorylineProgressAt(lifeEventsComparation);
            
            if (checkProgress)
            {
                this.gameObject.SetActive(true);
            }
        }

        /// <summary> 
        /// Deactivate.
        /// </summary> 
        protected override void InternalDeactivate()
        {
            StatBarBackButtonMenuContent statBar = (UIController.Menu).GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode());
            // Clears the shared back button's command so it no longer runs this page's action
            // after it closes.
            statBar.ExitCommand = null;

            this.gameObject.SetActive(false);
        }

        /// <summary> 
        /// Registers the menu content id.
        /// </summary> 
        protected override void RegisterMenuContentId()
        {
            if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "PageContinueMenuStadiumContent";
            }

            this.contentId = this.contentIdName.GetHashCode();
        }

        /// <summary> 
        /// Plays the single player.
        /// </summary> 
        public void OnPlaySinglePlayer()
        {
            this.PlayClick();

            UIController.Menu.DisableUIColliders();

            // Colliders are turned off before the switch, so the page cannot take a second tap
            // while the match selector opens.
            UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfMatchSelector);
        }

        /// <summary> 
        /// Raises the play friendly match event.
        /// </summary> 
        public void OnPlayFriendlyMatch()
        {
            this.PlayClick();
        }

        /// <summary> 
        /// Raises the credits update event.
        /// </summary> 
        private void OnCreditsUpdate()
        {
        }

        /// <summary> 
        /// Unregister listeners.
        /// </summary> 
        private void UnRegister()
        {
            ManagementDataManager.GetInstance().MainPlayer.Data.OnCreditsUpdate -= this.OnCreditsUpdate;
        }

        /// <summary> 
        /// Register listeners.
        /// </summary> 
        private void Register()
        {
            // Subscribes once at initialization; Dealloc removes the same handler, so the two must
            // stay paired.
            ManagementDataManager.GetInstance().MainPlayer.Data.OnCreditsUpdate += this.OnCreditsUpdate;
        }

        /// <summary> 
        /// Dealloc.
        /// </summary> 
        public override void Dealloc()
        {
            // Releases the tables and the listener before the base cleanup runs.
            this.customTableSwapper.Dealloc();

            this.undoCommand = null;
            this.UnRegister();
            base.Dealloc();
        }

        public void OnButtonPressed()
        {
            PlayClick();
        }
    }
}
