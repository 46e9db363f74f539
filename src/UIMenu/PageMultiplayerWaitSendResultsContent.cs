/*
 * Waiting page shown while multiplayer match results are uploaded. Each activation reads the
 * multiplayer match game-mode data and starts the send before showing the page. On success it
 * returns to the multiplayer menu with every other content hidden.
 */
using GameModes;
using Multiplayer;
using UnityEngine;

namespace UIMenu
{
	public class PageMultiplayerWaitSendResultsContent : IMenuContent
	{
		protected override void InternalInitialize()
		{
		}

		protected override void InternalStart()
		{
		}

		public override void Dealloc()
		{
			base.Dealloc();
		}

		protected override void InternalActivate()
		{
			MultiplayerMatchBasedGameModeData data = ZenmeLorGameModeLauncher.Instance.GetData<MultiplayerMatchBasedGameModeData>(GameMode.MultiplayerMatch);
			MultiplayerController.Instance.SendMatchResults(OnSuccess, data);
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
			if (contentIdName == string.Empty)
			{
				contentIdName = "PageMultiplayerWaitSendResultsContent";
			}
			contentId = contentIdName.GetHashCode();
		}

		/// <summary>
		/// Switches to the multiplayer menu without pushing an undo entry.
		/// </summary>
		private void OnSuccess()
		{
			UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfPageMultiplayerMenu);
		}
	}
}
