/*
 * Acts as a tabbed container: each status button names a page content, and choosing one shows that
 * page through the menu controller together with this content. contentToOpen does two jobs: it is
 * a page request set from outside before activation, and the page currently shown. Activation
 * takes in any pending request, falls back to the first button's page otherwise, installs the undo
 * command on the back button, and hides the 3D player. Buttons for the two achievement pages are
 * shown only while AchievementConnector reports a connection.
 */
using UnityEngine;
using Utils;

namespace UIMenu
{
	public class PageStatusMenuContent :  IMenuContent
	{		
        public string contentsConfig;
		/// <summary>
		/// This command is installed as the back button's exit command while the page is active,
		/// and is cleared again on deactivation.
		/// </summary>
		private GameCommand undoCommand;
		
		public GameCommand UndoCommand
		{
			set
			{
				undoCommand = value;
			}
		}

		[SerializeField]
		private StatusButtonInfo[] statusButtons;
        private string contentToOpen = string.Empty;
        public string ContentToOpen
        {
            get
            {
                return contentToOpen;
            }
            set
            {
                contentToOpen = value;
            }
        }

        private string defaultContentToOpen;
        private int[] contentsConfigToOpen;

        /// <summary>
        /// A button is hidden only when it opens the zero-hero or achievement page and there is no
        /// achievement connection; every other button stays visible.
        /// </summary>
        private void CheckAchivementPageAndActivate(StatusButtonInfo button)
        {
			bool connected = (button.contentToOpen != "PageZeroHeroContent" && button.contentToOpen != "PageAchivementContent") || AchievementConnector.Instance.IsConnected;			
			button.gameObject.SetActive(connected);
        }
			
		#region IMenuContent implementation

		protected override void InternalInitialize ()
        {
            for(int i = 0; i < statusButtons.Length; i++ )
            {
                // Every button sends its presses to OnButtonPressed, which plays a click and
                // switches page.
                statusButtons[i].onButtonPressed = OnButtonPressed;
                CheckAchivementPageAndActivate(statusButtons[i]);
            }

            // The first button in the serialized array provides the fallback page used when no
            // request is pending.
            defaultContentToOpen = statusButtons[0].contentToOpen;
            // The grid of contents to show comes from the configurator registered under the hash
            // of the contentsConfig string.
            contentsConfigToOpen = StaticConf.Game.MenuConfiguratorId.GetConfigurator(contentsConfig.GetHashCode());
			ContinueMenuStadiumCommand stadiumCommand = new ContinueMenuStadiumCommand();
			UndoCommand = stadiumCommand;
		}

		protected override void InternalUnLoadTexture ()
        {
			AtlasLoader.UnloadContent("PageStatusMenuContent");
		}

		protected override void InternalLoadTexture ()
        {
			AtlasLoader.LoadContent("PageStatusMenuContent", OnTextureLoadRequestCompleted);
		}

		protected override void InternalActivate ()
        {
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = undoCommand;
			for(int i = 0; i < statusButtons.Length; i++ )
            {
                // Buttons are checked again on each activation, because the connection state may
                // have changed since setup.
                CheckAchivementPageAndActivate(statusButtons[i]);
            }
			HidePlayer();          
            // A pending request for an achievement page is honoured only while connected;
            // otherwise the default page opens.
            bool connected = (contentToOpen != "PageZeroHeroContent" && contentToOpen != "PageAchivementContent") || AchievementConnector.Instance.IsConnected;			
			if(contentToOpen != string.Empty && connected)
            {
                StatusButtonInfo sb = GetButtonFromContent(contentToOpen);
                // contentToOpen is cleared before SetPage runs, because SetPage ignores a button
                // whose page equals contentToOpen, and keeping the request there would stop the
                // page from opening.
                contentToOpen = string.Empty;
                SetPage(sb);
            }
            else
            {
                contentToOpen = string.Empty;
                SetPage(GetButtonFromContent(defaultContentToOpen));
            }
			gameObject.SetActive(true);
		}

		protected override void InternalDeactivate ()
        {						
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = null;
			// Clearing the request here means the next activation opens the default page unless a
			// caller sets a new one first.
			contentToOpen = string.Empty;
			gameObject.SetActive(false);
		}

		protected override void RegisterMenuContentId ()
        {
            if( contentIdName == string.Empty)
            {
                contentIdName = "PageStatusMenuContent";
            }
            contentId = contentIdName.GetHashCode();
		}
		
		#endregion
		
        private void SetPage(StatusButtonInfo sender)
        {
            // Nothing happens for a button with no page, or for the page already shown, so
            // pressing the active tab again does not reload anything.
            if(sender.contentToOpen != string.Empty && sender.contentToOpen != contentToOpen)
            {                
                contentToOpen = sender.contentToOpen;
                // The menu shows the chosen page's content id together with this content's own id,
                // using the current grid configuration.
                UIController.Menu.ShowContentsAndHideAll(contentsConfigToOpen, new int[]{contentToOpen.GetHashCode(), contentId});
				UpdateUI(sender);
            }
        }

        private void OnButtonPressed(StatusButtonInfo sender)
        {
			PlayClick();
            SetPage(sender);
        }

        /// <summary>
        /// Returns the first button whose page name matches exactly, or null when none does.
        /// </summary>
        private StatusButtonInfo GetButtonFromContent(string content)
        {
            for(int i = 0; i < statusButtons.Length; i++ )
            {
                if(statusButtons[i].contentToOpen == content)
                {
                    return statusButtons[i];
                }
            }
            return null;
        }


        /// <summary>
        /// Replaces the grid configuration and stores the page request; neither takes effect until
        /// the next activation.
        /// </summary>
        public void SetContentGridToShow(int[] contentsConfigurator, string icontent)
        {
            this.contentsConfigToOpen = contentsConfigurator;
            SetContentGridToShow(icontent);
        }

        public void SetContentGridToShow(int[] contentsConfigurator)
        {
            this.contentsConfigToOpen = contentsConfigurator;
        }

        public void SetContentGridToShow(string icontent)
        {
            contentToOpen = icontent;
        }

        /// <summary>
        /// Behaves like a press on the matching button, click sound included.
        /// </summary>
        public void OpenPage(string icontent)
        {         
            OnButtonPressed(GetButtonFromContent(icontent));
        }

        private void UpdateUI(StatusButtonInfo buttonToHighlight)
        {
            for(int i = 0; i < statusButtons.Length; i++ )
            {
				StatusButtonInfo item = statusButtons[i];
                if(statusButtons[i] == buttonToHighlight)
                {   
					item.HighLight();
                }
                else
                {
                    item.Hide();
                }
            }
        }

        private void HidePlayer()
        {
            // The shared player object is borrowed from MatchResourcesManager, its rendering is
            // switched off, and it is then released back.
            GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
            player.GetComponent<PlayerConfiguration>().SetRender(false);
            MatchResourcesManager.Instance.ReleaseObject(player);
        }

		public override void Dealloc ()
		{
			UndoCommand = null;
			base.Dealloc ();
		}
		
		
	}
}
