using UnityEngine;

namespace FSMStates
{
	/// <summary>
	/// Startup of a saved career: restores pending purchases, starts life events, plays queued
	/// ones, then opens the game menu.
	/// </summary>
	public class FSMStateGameMenuInit : FSMState
	{
		int pendingEventsCount;
		/// <summary>
		/// Extractors tried in this order; all found events are begun, and their total sets how
		/// many completions to wait for.
		/// </summary>
		int[] allowedExtractors = new int[] { StaticConf.LifeEvents.ExtractorId.Story, StaticConf.LifeEvents.ExtractorId.EndCompetition, StaticConf.LifeEvents.ExtractorId.EndMatch };
		/// <summary>
		/// Tag mask for events that are only pulled when no extractor yielded any; the same mask is
		/// disabled as an extractor tag on init.
		/// </summary>
		int allowedExtractorTags = 65536; // Tag que filtra los eventos de la segunda y tercer temporada que salen sin por el extractor 50, por ende solo hay eventos en estos dias (1) o (4), para ver esto filtrar en el dropbox por el ID de extractor 103
		
		private FSMStateGameMenuInit () 
			: base("game_menu_init")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateGameMenuInit();
		}
		
		private void LaunchLifeEvents()
		{
			// One-time setup: the tag filter and timestamp invalidation only run when the manager
			// was not yet initialised.
			if (!LifeEvents.LifeEventsManager.Instance.Initialized)
			{
				LifeEvents.LifeEventsManager.Instance.Init();
				LifeEvents.LifeEventsManager.Instance.DisableExtractorByTag(65536);
				LifeEvents.LifeEventModifiers.InvalidateTimestamps("contract_timestamp");
				LifeEvents.LifeEventModifiers.InvalidateTimestamps("random_event_timestamp");
			}
			
			if (GameplayComponents.Instance.Contains (StaticConf.GameComponentsID.MenuEventsLauncher))
			{
				// Reset before Init so the launcher restarts from a clean state on each entry.
				GameplayComponents.Instance.GetObjectComponent <LifeEvents.LifeEventsLauncher> (StaticConf.GameComponentsID.MenuEventsLauncher).Reset();				
				GameplayComponents.Instance.GetObjectComponent <LifeEvents.LifeEventsLauncher> (StaticConf.GameComponentsID.MenuEventsLauncher).Init();
			}
			
			// Oculto el background 3d
			UIController.Menu.GetMenuContent<UIMenu.NavBarContent>("NavBarContentHome".GetHashCode()).
				SetInitialPageToShow(0);
			
			UIController.Menu.StoreState("main_menu");
			
			UIController.Menu.ShowContentsAndHideAll("MainBackgroundMenuContent".GetHashCode());
			
			// Count saved in the field; the completion handler counts it down.
			pendingEventsCount = ShowEvents();
			
			if (pendingEventsCount > 0)
			{
				// Oculto player
				HidePlayer();
				// Registro evento para que me avisen cuando el ultimo evento se haya finalizado
				LifeEvents.LifeEventsManager.Instance.OnLifeEventCompleted += HandleOnLifeEventCompleted;
			}
			else
			{
				OpenGameMenu();
			}
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			// If BeginRestore returns false, LaunchLifeEvents runs at once; otherwise the restore
			// is expected to call it back.
			InAppAndroidPendingTransactionsRestore restore = new InAppAndroidPendingTransactionsRestore();
			
			if (!restore.BeginRestore(LaunchLifeEvents))
			{
				LaunchLifeEvents();
			}
		}
		
		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
			
		}
		
		void OpenGameMenu()
		{
			ShowPlayer();
			
			// State change before the layout, so the layout below is not replaced by game_menu's
			// own enter.
			FSM.Instance.ChangeState("game_menu");
			
			UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfContinueMenuStadium);
		}
		
		void HidePlayer()
		{
			GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
			player.GetComponent<PlayerConfiguration>().SetRender(false);
			MatchResourcesManager.Instance.ReleaseObject(player);
		}
		
		void ShowPlayer()
		{
			GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
			player.GetComponent<PlayerConfiguration>().SetRender(true);
			MatchResourcesManager.Instance.ReleaseObject(player);
		}

		/// <summary>
		/// Shows events.
		/// </summary>
		int ShowEvents()
		{
			int count = 0;
			
			for (int i = 0; i < this.allowedExtractors.Length; ++i)
			{
				LifeEvents.LifeEvent[] events;
				
				LifeEvents.LifeEventsError error = LifeEvents.LifeEventsManager.Instance.ExtractEventFrom (allowedExtractors[i], out events);
				
				if (error == LifeEvents.LifeEventsError.Available)
				{
					count += events.Length;
					
					LifeEvents.LifeEventsManager.Instance.BeginEvents(events);
				}
			}
			
			LifeEvents.LifeEvent [] eventsTag;
			
			// Tagged events are a fallback, tried only when the normal extractors gave nothing.
			if (count <= 0)
			{
				LifeEvents.LifeEventsError errorTag = LifeEvents.LifeEventsManager.Instance.ExtractEventWithTags(allowedExtractorTags, out eventsTag);
			
				if (errorTag == LifeEvents.LifeEventsError.Available)
				{
					count += eventsTag.Length;
					
					LifeEvents.LifeEventsManager.Instance.BeginEvents(eventsTag);
				}
			}
			
			return count;
		}

		void HandleOnLifeEventCompleted (LifeEvents.LifeEvent lifeEvent, LifeEvents.LifeEventChoice choice)
		{
			// Waits for one completion per begun event; with 3 events, the menu opens on the third
			// completion.
			pendingEventsCount -= 1;

			if (pendingEventsCount <= 0)
			{
				// Quito el evento, para ya no recibir mas
				LifeEvents.LifeEventsManager.Instance.OnLifeEventCompleted -= HandleOnLifeEventCompleted;
				
				OpenGameMenu();
			}
		}		
	}
}
