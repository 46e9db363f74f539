/*
 * Shows the random-opponent page. Activation hides the player model, initializes the
 * random-opponent controller and then shows the page, and deactivation only hides it. Unlike the
 * other multiplayer pages, it leaves the back button's exit command alone.
 */
using GameModes;
using Multiplayer;
using System;
using UnityEngine;

namespace UIMenu
{
	public class PageMultiplayerRandomOpponentContent : IMenuContent
	{
		[SerializeField]
		private FacebookRandomOpponentController m_randomOpponentController;

		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("PageMultiplayerRandomOpponentContent");
		}

		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("PageMultiplayerRandomOpponentContent", new Action(OnTextureLoadRequestCompleted));
		}

		protected override void InternalInitialize()
		{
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
			m_randomOpponentController.Initialize();
			base.gameObject.SetActive(true);
		}

		protected override void InternalDeactivate()
		{
			base.gameObject.SetActive(false);
		}

		protected override void InternalInitialDeactivate()
		{
		}

		protected override void RegisterMenuContentId()
		{
			// contentIdName keeps any value set beforehand; only an empty one falls back to the
			// class name.
			if (contentIdName == string.Empty)
			{
				contentIdName = "PageMultiplayerRandomOpponentContent";
			}
			contentId = contentIdName.GetHashCode();
		}

		private void HidePlayer()
		{
			// The player object is borrowed from the match resource manager and released once its
			// rendering is off.
			GameObject playerGo = MatchResourcesManager.Instance.GetObjectByID("Player");
			PlayerConfiguration playerConfig = playerGo.GetComponent<PlayerConfiguration>();
			playerConfig.SetRender(false);
			MatchResourcesManager.Instance.ReleaseObject(playerGo);
		}
	}
}
