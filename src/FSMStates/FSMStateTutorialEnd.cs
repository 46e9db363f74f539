using UnityEngine;

namespace FSMStates
{
	/// <summary>
	/// Tutorial-end state: plays any queued story and plugin-tutorial events, then exits the game
	/// mode.
	/// </summary>
	public sealed class FSMStateTutorialEnd : FSMStateWithCamera
	{
		int pendingEventsCount;
		
		private FSMStateTutorialEnd () 
			: base("tutorial_end")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateTutorialEnd ();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			UIController.Menu.HideAll();
		}
		
		/// <summary>
		/// Method called whe the state has finished just to start.
		/// </summary>
		public override void OnEnteredState()
		{
			ShowEvents();
		}

		void ShowEvents()
		{
			pendingEventsCount = 0;
			
			LifeEvents.LifeEvent[] events = null;
			
			// Extracciï¿½n de eventos
			LifeEvents.LifeEventsError error = LifeEvents.LifeEventsManager.Instance.ExtractEventFrom (StaticConf.LifeEvents.ExtractorId.Story, out events);
			
			if (error == LifeEvents.LifeEventsError.Available)
			{
				// Only counted when extraction succeeds; on any error the events array is not
				// read.
				pendingEventsCount += events.Length;
				
				LifeEvents.LifeEventsManager.Instance.BeginEvents(events);
			}
			
			// Reset so the second extraction cannot leave the array from the first one behind.
			events = null; 
			
			error = LifeEvents.LifeEventsManager.Instance.ExtractEventFrom (StaticConf.LifeEvents.ExtractorId.PluginTutorial, out events);
			
			if (error == LifeEvents.LifeEventsError.Available)
			{
				pendingEventsCount += events.Length;
				
				LifeEvents.LifeEventsManager.Instance.BeginEvents(events);
			}
			
			// Miro si tengo eventos que mostrar
			if (pendingEventsCount > 0)
			{
				// Registro evento para que me avisen cuando el ultimo evento se haya finalizado
				LifeEvents.LifeEventsManager.Instance.OnLifeEventCompleted += HandleOnLifeEventCompleted;
			}
			else
			{
				// No events to show, so the mode exits at once.
				EndMatch();
			}
		}

		void HandleOnLifeEventCompleted (LifeEvents.LifeEvent lifeEvent, LifeEvents.LifeEventChoice choice)
		{
			pendingEventsCount--;
			if (pendingEventsCount > 0)
			{
				return;
			}
			// Quito el evento, para ya no recibir mas
			LifeEvents.LifeEventsManager.Instance.OnLifeEventCompleted -= HandleOnLifeEventCompleted;
			
			EndMatch();
		}
		
		void EndMatch()
		{
			GameModes.ZenmeLorGameModeLauncher.Instance.ExitMode();
		}
		
		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
			// Camera and tutorial are torn down here rather than in EndMatch, so they run whatever
			// path leaves the state.
			ActivateSceneCamera(false);
			ScheduledTutorial.Instance.ExitTutorial();
		}
	}
}
