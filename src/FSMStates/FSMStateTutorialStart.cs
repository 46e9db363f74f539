using UnityEngine;
using GameModes;

namespace FSMStates
{
	/// <summary>
	/// Tutorial-start state: hides the loading background, plays queued story and plugin-tutorial
	/// events, then runs the start command.
	/// </summary>
	public sealed class FSMStateTutorialStart : FSMState
	{
		/// <summary>
		/// Set by the caller before entering; cleared after one execution.
		/// </summary>
		public static GameCommand startCommand;
		
		int pendingEventsCount;
		
		private FSMStateTutorialStart () 
			: base("tutorial_start")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateTutorialStart ();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
		}
		
		/// <summary>
		/// Method called whe the state has finished just to start.
		/// </summary>
		public override void OnEnteredState()
		{
			// Loading background is hidden before events begin so they are not drawn behind it.
			UIController.Menu.HideContents("LoadingBackgroundMenuContent".GetHashCode());
			
			ShowEvents();
		}
		
		/// <summary>
		/// Shows events.
		/// </summary>
		void ShowEvents()
		{
			pendingEventsCount = 0;
			
			LifeEvents.LifeEvent [] events = null;
			
			// Extracciï¿½n de eventos
			LifeEvents.LifeEventsError error = LifeEvents.LifeEventsManager.Instance.ExtractEventFrom (StaticConf.LifeEvents.ExtractorId.Story, out events);
			
			if (error == LifeEvents.LifeEventsError.Available)
			{
				// A failed extraction adds nothing, so zero events means the match starts
				// immediately.
				pendingEventsCount += events.Length;
				
				LifeEvents.LifeEventsManager.Instance.BeginEvents(events);
			}
			
			// Cleared so the second extraction's result stands on its own.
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
				StartMatch();	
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
			// Starts once every event begun has completed.
			StartMatch();
		}
		
		void StartMatch()
		{
			if (startCommand != null)
			{
				startCommand.Execute();
				// Null afterwards, so re-entering the state without a new command does nothing.
				startCommand = null;
			}
		}
		
		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
		}
	}
}
