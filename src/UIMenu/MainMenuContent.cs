/*
 * Drives the title screen: new game, continue, options, credits and the social login buttons. The
 * menu framework calls the Internal* overrides to load the atlas, create the new-game command
 * once, and refresh the buttons on each activation. Button handlers play a click effect and then
 * push other menu pages, change the game state machine, or run the new-game command.
 * CannotContinueGame decides both whether Continue is enabled and whether New Game asks for
 * confirmation.
 */
using UnityEngine;
using System.Collections.Generic;
using FootballManagement;
using GameLogic;
using LifeEvents;
using Utils;

namespace UIMenu
{
    public class MainMenuContent : IMenuContent
    {
        [SerializeField] private UILabelLocalized continueLabel;
        [SerializeField] private UIButton continueActivation;
        [SerializeField] private UIButton newActivation;
        [SerializeField] private UILabelLocalized newGameLabel;
        
        [SerializeField] private GameObject FBLoginGO;
        [SerializeField] private GameObject FBLogoutGO;
        
        private GameCommand newGameCommand;
        
        protected override void InternalUnLoadTexture ()
        {
            // Releases the atlas that InternalLoadTexture loaded under the same key.
            AtlasLoader.UnloadContent("MainMenuContent");
        }

        protected override void InternalLoadTexture ()
        {
            AtlasLoader.LoadContent("MainMenuContent", OnTextureLoadRequestCompleted);
        }

        protected override void InternalInitialize ()
        {
            // The command is created once here and reused for every new game until Dealloc drops
            // it.
            newGameCommand = new NewGameCommand();
        }

        protected override void InternalActivate ()
        {
            //Get the managers
            PlayerMenuManager playerMenuManager = GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager);
            
            playerMenuManager.HidePlayer();

            GameFXManager.Instance.Play("mainMenuEnter");
            
            //Update the GUI
            gameObject.SetActive(true);

            StadiumLoaderAssistant.Instance.Hide();

            // Continue is disabled whenever CannotContinueGame is true; New Game is always
            // available.
            continueActivation.isEnabled = !CannotContinueGame();
            newActivation.isEnabled = true;
            
            continueLabel.UpdateText();
            newGameLabel.UpdateText();
            
            // Shows the login or logout button to match the current login state each time the menu
            // opens.
            SetSocialNetworkButtonsActive(SocialLib.SocialManager.Instance.IsLogged(SocialLib.SocialNetwork.Facebook), SocialLib.SocialNetwork.Facebook);
        }

        protected override void InternalDeactivate ()
        {
            gameObject.SetActive(false);
        }

        protected override void RegisterMenuContentId ()
        {
            // Falls back to the default name. The id is that name's hash, so lookups made with the
            // same string's hash find this page.
            if(contentIdName == string.Empty) contentIdName = "MainMenuContent";
            contentId = contentIdName.GetHashCode();
        }
        
        public override void Dealloc()
        {
            // Drops the command reference before the base class tears down the rest.
            newGameCommand = null;
            
            base.Dealloc();
        }
        
        public void OnButtonNewGamePressed ()
        {
            GameFXManager.Instance.Play("startClick");

            PlayClick();
            
            // When a game can be continued, starting over asks for confirmation first. Declining
            // runs OnDiscardCallback, which changes nothing.
            if (!CannotContinueGame())
            {   
                UIController.Menu.ShowPopup("PopupContentChooseMenu".GetHashCode(), new PopupMessageChooseParam()
                {
                    message = LanguageLabelManager.Instance().GetText("PopupMessageNewGame"),
                    iconName = "",
                    labelPriceName = "",
                    iconPriceName = "",
                    atlasIconPriceName = "",
                    callBackYes = OnNewGame,
                    callBackNo = OnDiscardCallback,
                    yesEnabled = true,
                    noEnabled = true
                });
            }
            else
            {
                OnNewGame();
            }
        }

        public void OnButtonContinuePressed ()
        {
            GameFXManager.Instance.Play("startClick");

            continueLabel.text = LanguageLabelManager.Instance().GetText("Loading").ToUpper();

            // Disabling colliders keeps other buttons from being pressed while the state machine
            // moves to the game menu.
            UIController.Menu.DisableUIColliders();

            FSM.Instance.ChangeState("game_menu_init");

            //Ottengo il componente tempo e verifico se devo generare una nuova sfida
            GameTimedComponent gtc = GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.FREEDAILY);

            // A free-daily timer at or below zero clears the challenge so that a new one is
            // generated.
            if (gtc.CurrentTime <= 0)
            {
                Challenge.ClearGenerateNew();
            }
        }

        public void OnButtonOptionsPressed ()
        {
            GameFXManager.Instance.Play("startClick");

            // Options and credits both push the shared back-button bar together with their own
            // page.
            UIController.Menu.ShowContentsPushUndoAndHideAll(new int[2] { "StatBarBackButtonMenuContent".GetHashCode(), "OptionsMenuContent".GetHashCode() });
        } 
        
        public void OnCompanyCreditsButtonPressed()
        {
            GameFXManager.Instance.Play("startClick");

            UIController.Menu.ShowContentsPushUndoAndHideAll(new int[2] { "StatBarBackButtonMenuContent".GetHashCode(), "CompanyCreditsMenuContent".GetHashCode() });
        }

        public void OnButtonAchievementsPressed ()
        {
            GameFXManager.Instance.Play("startClick");
        }

        private bool CannotContinueGame ()
        {
            // Passes the intro tutorial storyline and its paired progress value to
            // LifeEventsCheck; the result joins the other conditions below.
            Dictionary<string, int> anchorStorylines = new Dictionary<string, int> { { "storyline_tutorial_intro", 3 } };

            bool tutorialFinish = LifeEventsCheck.CheckStorylineProgressAt(anchorStorylines);

            // MainPlayer is checked for null before its Data is read, so with no player the chain
            // returns true without dereferencing it. For example, a game just created because no
            // save existed returns true at the first term.
            return ManagementGameInitializer.justCreatedNewGameCauseNoSaveExisted ||
                ManagementDataManager.GetInstance().MainPlayer == null ||
                !ManagementDataManager.GetInstance().MainPlayer.Data.IsInitialized ||
                !tutorialFinish;
        }
        
        private void OnNewGame ()
        {
            // The label switches to the loading text before the command runs.
            newGameLabel.text = LanguageLabelManager.Instance().GetText("Loading").ToUpper();        

            newGameCommand.Execute();
        }
        
        private void OnDiscardCallback ()
        {
        }
        
        public void OnFBLoginPressed()
        {
            // The result comes back through OnSocialLogin.
            SocialLib.SocialManager.Instance.Login(OnSocialLogin, SocialLib.SocialNetwork.Facebook);
        }

        public void OnFBLogoutPressed()
        {
            SocialLib.SocialManager.Instance.Logout(OnSocialLogout, SocialLib.SocialNetwork.Facebook);
        }

        void OnSocialLogin(SocialLib.SocialNetwork iNetwork, SocialLib.CallbackResult iResult, object iInfo)
        {
            // Only a successful login updates the buttons; NotLogged and any other result leave
            // them as they are.
            switch (iResult)
            {
                case SocialLib.CallbackResult.Logged:
                    SetSocialNetworkButtonsActive(true, iNetwork);
                    break;
				case SocialLib.CallbackResult.NotLogged:
						break;
            }
        }

        void OnSocialLogout(SocialLib.SocialNetwork iNetwork, SocialLib.CallbackResult iResult, object iInfo)
        {
            // Only a confirmed logout swaps the buttons back; an error or any other result changes
            // nothing.
            switch (iResult)
            {
                case SocialLib.CallbackResult.LoggedOut:
                    SetSocialNetworkButtonsActive(false, iNetwork);
                   break;
				case SocialLib.CallbackResult.Error:
					break;
            }
        }

        void SetSocialNetworkButtonsActive(bool isLogin, SocialLib.SocialNetwork iNetwork)
        {
            // Facebook is the only network with buttons here; other networks are ignored.
            switch (iNetwork)
            {
                case SocialLib.SocialNetwork.Facebook:
                    SetFBButtonssActive(isLogin);
                    break;
                default:
                    break;
            }
        }

        void SetFBButtonssActive(bool isLogin)
        {
            // Exactly one of the two buttons is visible: login while logged out, logout while
            // logged in.
            FBLoginGO.SetActive(!isLogin);
            FBLogoutGO.SetActive(isLogin);
        }
    }
}
