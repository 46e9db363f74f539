/*
 * Shows the multiplayer matches-in-progress page. On activation it hides the player model and
 * makes one undo command, created at initialization, the back button's exit command. It then shows
 * the page and gives the same command to the matches controller. Deactivation hides the page and
 * clears the back button's exit command, so the command only applies while the page is shown.
 */
using System;
using UnityEngine;

namespace UIMenu
{
	public class PageMultiplayerMatchesInProgressContent : IMenuContent
	{
		[SerializeField]
		private MultiplayerMatchesController m_facebookfriendsMatchesController;

		private GameCommand m_prevGameCommand;

		/// <summary>
		/// Created once in InternalInitialize and reused on every activation, so the back button
		/// and the matches controller share one instance.
		/// </summary>
		private MultiplayerMatchInProgressUndoCommand m_multiplayerMatchInProgressUndoCommand;

		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("PageMultiplayerMatchesInProgressContent");
		}

		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("PageMultiplayerMatchesInProgressContent", new Action(OnTextureLoadRequestCompleted));
		}

		protected override void InternalInitialize()
		{
			m_multiplayerMatchInProgressUndoCommand = new MultiplayerMatchInProgressUndoCommand();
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
			// The status-bar content is looked up by the hash code of its name string, the same
			// way RegisterMenuContentId builds ids.
			StatBarBackButtonMenuContent menuContent = UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode());
			m_prevGameCommand = menuContent.ExitCommand;
			menuContent.ExitCommand = m_multiplayerMatchInProgressUndoCommand;
			HidePlayer();
			base.gameObject.SetActive(true);
			m_facebookfriendsMatchesController.Initialize(m_multiplayerMatchInProgressUndoCommand);
		}

		protected override void InternalDeactivate()
		{
			base.gameObject.SetActive(false);
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = null;
		}

		protected override void InternalInitialDeactivate()
		{
		}

		protected override void RegisterMenuContentId()
		{
			// A name assigned beforehand is kept; only an empty name falls back to the class name,
			// and contentId is that string's hash code.
			if (contentIdName == string.Empty)
			{
				contentIdName = "PageMultiplayerMatchesInProgressContent";
			}
			contentId = contentIdName.GetHashCode();
		}

		private void HidePlayer()
		{
			// Borrows the shared player object, switches its rendering off and hands it back to
			// the resource manager.
			GameObject playerGo = MatchResourcesManager.Instance.GetObjectByID("Player");
			PlayerConfiguration playerConfig = playerGo.GetComponent<PlayerConfiguration>();
			playerConfig.SetRender(false);
			MatchResourcesManager.Instance.ReleaseObject(playerGo);
		}
	}
}
