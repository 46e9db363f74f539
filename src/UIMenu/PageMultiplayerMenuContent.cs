/*
 * Runs the multiplayer landing page, which shows either a Facebook login button or the multiplayer
 * option buttons. Activation hides the player model and installs a multiplayer back command. If
 * Facebook is already logged in, it also opens a game-server session with the Facebook id, token,
 * name and picture URL. The login button disables UI colliders while the login is pending; a
 * failed Facebook login re-enables them, and otherwise the session callbacks do. Each option
 * button pushes an undo entry and shows the friends, random-opponent or in-progress page.
 */
using GameModes;
using Multiplayer;
using SocialLib;
using System;
using UnityEngine;

namespace UIMenu
{
	public class PageMultiplayerMenuContent : IMenuContent
	{
		[SerializeField]
		private GameObject m_loginButton;

		[SerializeField]
		private GameObject m_multiplayerButtonsContainer;

		private GameCommand undoCmd;

		private FacebookSocial m_fbSocial;

		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("PageMultiplayerMenuContent");
		}

		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("PageMultiplayerMenuContent", new Action(OnTextureLoadRequestCompleted));
		}

		protected override void InternalInitialize()
		{
			UIController.Menu.EnableUIColliders();
			// The Facebook social object is fetched only the first time and kept across later
			// initializations.
			if (m_fbSocial == null)
			{
				m_fbSocial = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);
			}
			undoCmd = new MultiplayerMatchCommand();
		}

		protected override void InternalStart()
		{
			base.enabled = true;
		}

		public override void Dealloc()
		{
			base.Dealloc();
		}

		protected override void InternalActivate()
		{
			HidePlayer();
			if (isFacebookLogged())
			{
				LoginToServer();
			}
			base.gameObject.SetActive(true);
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = undoCmd;
			// The login button and the options container are set as opposites from the login
			// state; OnConnectCallback repeats this once the session call returns.
			m_loginButton.SetActive(!m_fbSocial.IsLogged);
			m_multiplayerButtonsContainer.SetActive(m_fbSocial.IsLogged);
		}

		protected override void InternalDeactivate()
		{
			base.gameObject.SetActive(false);
			m_multiplayerButtonsContainer.SetActive(value: false);
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = null;
		}

		protected override void InternalInitialDeactivate()
		{
		}

		protected override void RegisterMenuContentId()
		{
			if (contentIdName == string.Empty)
			{
				contentIdName = "PageMultiplayerMenuContent";
			}
			contentId = contentIdName.GetHashCode();
		}

		private void HidePlayer()
		{
			GameObject playerGo = MatchResourcesManager.Instance.GetObjectByID("Player");
			PlayerConfiguration playerConfig = playerGo.GetComponent<PlayerConfiguration>();
			playerConfig.SetRender(false);
			MatchResourcesManager.Instance.ReleaseObject(playerGo);
		}

		/// <summary>
		/// Session created: colliders disabled during login come back on, and both button groups
		/// are redrawn from the login state.
		/// </summary>
		private void OnConnectCallback()
		{
			UIController.Menu.EnableUIColliders();
			m_loginButton.SetActive(!m_fbSocial.IsLogged);
			m_multiplayerButtonsContainer.SetActive(m_fbSocial.IsLogged);
		}

		/// <summary>
		/// On a session error only the login button is updated; the options container keeps
		/// whatever visibility it had.
		/// </summary>
		private void OnConnectError(MultiplayerCommandError i_retriveErrorEnum, string i_errorString)
		{
			UIController.Menu.EnableUIColliders();
			m_loginButton.SetActive(!m_fbSocial.IsLogged);
		}

		public void OnRetryClick()
		{
			LoginToServer();
		}

		public void OnFacebookFriendsClick()
		{
			UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfPageMultiplayerFacebookFriends);
		}

		public void OnRandomOpponentClick()
		{
			UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfPageMultiplayerRandomOpponent);
		}

		public void OnMatchesInProgressClick()
		{
			UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfPageMultiplayerMatchesInProgress);
		}

		public void OnFacebookLoginClick()
		{
			// Colliders are turned off while the login is pending; FacebookLoginCallback or a
			// session callback turns them back on.
			m_fbSocial.Login(FacebookLoginCallback);
			UIController.Menu.DisableUIColliders();
		}

		/// <summary>
		/// Besides reporting the login state, this also updates the login button's visibility as a
		/// side effect.
		/// </summary>
		private bool isFacebookLogged()
		{
			m_loginButton.SetActive(!m_fbSocial.IsLogged);
			return m_fbSocial.IsLogged;
		}

		private void FacebookLoginCallback(SocialNetwork i_network, CallbackResult i_res, object i_info)
		{
			if (m_fbSocial.IsLogged)
			{
				LoginToServer();
			}
			else
			{
				UIController.Menu.EnableUIColliders();
			}
		}

		/// <summary>
		/// Shared by activation, the retry button and the login callback; the result arrives in
		/// OnConnectCallback or OnConnectError.
		/// </summary>
		public void LoginToServer()
		{
			MultiplayerController.Instance.CreateSession(m_fbSocial.facebookUserID, m_fbSocial.facebookAccessToken, m_fbSocial.facebookUserName, m_fbSocial.UserPictureUrl, OnConnectCallback, OnConnectError);
		}
	}
}
