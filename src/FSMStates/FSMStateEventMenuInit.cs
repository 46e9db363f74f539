using UnityEngine;

namespace FSMStates
{
	/// <summary>
	/// Game state used when you comes from last day story event.
	/// </summary>
	public class FSMStateEventMenuInit : FSMState
	{
		/// <summary>
		/// Must be set before entering the state; BeginEvent receives this value as is.
		/// </summary>
		public static LifeEvents.LifeEvent extractedLifeEvent = null;
		private FSMStateEventMenuInit () 
			: base("event_menu_init")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateEventMenuInit();
		}

		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			HidePlayer();
			UIController.Menu.GetMenuContent<UIMenu.NavBarContent>("NavBarContentHome".GetHashCode()).
				SetInitialPageToShow(0);
			
			// Stores "main_menu" as the menu state before any event is shown.
			UIController.Menu.StoreState("main_menu");
			
			UIController.Menu.ShowContents("MainBackgroundMenuContent".GetHashCode());
			ShowEvent();
		}
		
		/// <summary>
		/// Shows events.
		/// </summary>
		void ShowEvent()
		{
			LifeEvents.LifeEventsError error = LifeEvents.LifeEventsManager.Instance.BeginEvent(extractedLifeEvent);
			
			// Only the Begin result waits for completion; any other result goes straight on to the
			// game menu.
			if (error == LifeEvents.LifeEventsError.Begin)
			{
				// Registro evento para que me avisen cuando el ultimo evento se haya finalizado
				LifeEvents.LifeEventsManager.Instance.OnLifeEventCompleted += OnEventCompleted;
			}
			else
			{
				// Passing nulls is allowed because the handler ignores both arguments; the
				// unsubscribe is harmless when nothing was subscribed.
				OnEventCompleted(null, null);
			}
		}
		
		void OnEventCompleted(LifeEvents.LifeEvent lifeEvent, LifeEvents.LifeEventChoice choice)
		{
			// Quito el evento, para ya no recibir mas
			LifeEvents.LifeEventsManager.Instance.OnLifeEventCompleted -= OnEventCompleted;
			
			// Show player
			ShowPlayer(); 
			
			// State change comes before the menu layout, so game_menu's enter hooks run first and
			// the layout below is the last one applied.
			FSM.Instance.ChangeState("game_menu");
			
			UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfContinueMenuStadium);
		}

		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
		}
		
		void HidePlayer()
		{
			// Borrowed from the resource pool and released right after the visibility change; the
			// reference is not kept.
			GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
			player.GetComponent<PlayerConfiguration>().RenderersCtrl.SetVisible(false);
			MatchResourcesManager.Instance.ReleaseObject(player);
		}
		
		void ShowPlayer()
		{
			GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
			player.GetComponent<PlayerConfiguration>().RenderersCtrl.SetVisible(true);
			MatchResourcesManager.Instance.ReleaseObject(player);
		}
		
	}
}
