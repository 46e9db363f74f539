using UnityEngine;

namespace FSMStates
{
	/// <summary>
	/// Minimiza la información de Events.xml que se lanzan desde el inicio de un nuevo juego, cuando debe aparecer el NewGame [BUS]
	/// </summary>
	public class FSMStateNewGameMenuInit : FSMState
	{
		int pendingEventsCount;
		/// <summary>
		/// Only story events play at the start of a new career.
		/// </summary>
		int[] allowedExtractors = new int[] { StaticConf.LifeEvents.ExtractorId.Story};
		
		private FSMStateNewGameMenuInit () 
			: base("new_game_menu_init")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateNewGameMenuInit();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			
			// Aniado los creditos con los que debo comenzar
			GameLogic.GameInfo.AddAllCredits();
			
			// Limpiamos data de vidas eventos
			LifeEvents.LifeEventsCache.Clear();
			// Clears stored event prefs and storylines before recreating training prefs, so the
			// new career does not inherit old ones.
			StaticConf.LifeEvents.PlayerPref.Clear();
			StaticConf.LifeEvents.Storylines.Clear();
			Utils.Training.CreatePlayerPrefs();
			
			// Limpiamos data de tutorial
			ShootParam.ballExternalForces = Vector3.zero;
			
			// Init Life Events
			LifeEvents.LifeEventsManager.Instance.Reset();
			LifeEvents.LifeEventsManager.Instance.Init();
			LifeEvents.LifeEventsManager.Instance.DisableExtractorByTag(65536);
			LifeEvents.LifeEventsManager.Instance.DisableExtractor(StaticConf.LifeEvents.ExtractorId.Mandatory);
			
			if (GameplayComponents.Instance.Contains (StaticConf.GameComponentsID.MenuEventsLauncher))
			{
				// Reset then Init restarts the menu events launcher for the new career.
				GameplayComponents.Instance.GetObjectComponent <LifeEvents.LifeEventsLauncher> (StaticConf.GameComponentsID.MenuEventsLauncher).Reset();				
				GameplayComponents.Instance.GetObjectComponent <LifeEvents.LifeEventsLauncher> (StaticConf.GameComponentsID.MenuEventsLauncher).Init();
			}
			
			// Oculto el background 3d
			UIController.Menu.GetMenuContent<UIMenu.NavBarContent>("NavBarContentHome".GetHashCode()).
				SetInitialPageToShow(0);
			
			UIController.Menu.StoreState("main_menu");
			
			UIController.Menu.ShowContentsAndHideAll("MainBackgroundMenuContent".GetHashCode());
			
			// Stored for the completion countdown.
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
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
			
		}
		
		void OpenGameMenu()
		{
			ShowPlayer();
			
			// ChangeState runs first, then this layout is applied last.
			FSM.Instance.ChangeState("game_menu");
			
			// No debemos mostrar en navegacion
			UIController.Menu.ShowContentsAndHideAll(
				StaticConf.Game.MenuConfiguratorId.ConfBar,
				"PageContinueMenuStadiumContent".GetHashCode());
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
			
			return count;
		}
		
		void HandleOnLifeEventCompleted (LifeEvents.LifeEvent lifeEvent, LifeEvents.LifeEventChoice choice)
		{
			// Counts completions down; the game menu opens once all begun events finish.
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
