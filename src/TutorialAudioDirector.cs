/*
 * Plays tutorial audio driven by FSM state changes, using the same subscribe-on-start,
 * unsubscribe-on-end pattern as the training director. On tutorial start it plays the standard
 * ambience and listens to game events and to shoot or pass actions; on menu loading it stops the
 * ambience. Goalkeeper blocks and saves, and ball reception events, each map to a named stadium
 * event sound.
 */
using System;
using UnityEngine;

public class TutorialAudioDirector : MonoBehaviour, IObserver<int> 
{
	IDisposable FSMUnsubscriber;
	private static TutorialAudioDirector instance;
	
	// Event Handling
	private int gameEventsFilter;
	private ActionController actionController;

	
	#region IObserver
	/// <summary>
	/// Only one start state and one end state are recognised here; state ids are compared with
	/// GetHashCode of the names, and the end branch relies on the actionController set by the start
	/// branch.
	/// </summary>
	void IObserver<int>.OnNext(int fsmStateIdx)
	{
		// This Director reacts to this states
		if(fsmStateIdx == "tutorial_start".GetHashCode())
		{
			PlayStandardAmbience();
			RegisterToGameEvents();
			RegisterToActionController();
		}
		
		else if(fsmStateIdx == "tutorial_end".GetHashCode())
		{
			UnregistertoGameEvents();
			UnregisterToActionController();
		}
		
		// Stop ambience sounds 
		else if(fsmStateIdx == "loading_main_menu".GetHashCode() || fsmStateIdx == "loading_game_menu".GetHashCode())
		{
			StopAmbience();
		}
	}
	
	void IObserver<int>.OnCompleted() 
	{
		
	}
	
	void IObserver<int>.OnError (Exception error) 
	{
		
	}
	#endregion
	
	#region MonoBehabior
	void Awake()
	{
		// The last director to wake becomes the static instance.
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		Init();
	}
	
	void Start() 
	{
		FSMUnsubscriber = FSM.Instance.Subscribe(this);
		// The component stays disabled for frame updates; it reacts only to FSM and gameplay
		// callbacks.
		enabled = false;
	}
	
	void OnDestroy()
	{
		Dispose();
	}
	#endregion
	
	public static TutorialAudioDirector Instance
	{
		get { return instance; }
	}

	void Init()
	{
		// Flags for the four events that OnGameEvent handles; only these are requested when
		// subscribing.
		gameEventsFilter = GameEventsUtils.GetFlagsByEvents(new GameEvent[] {
			GameEvent.Save,
			GameEvent.Block,
			GameEvent.Receive,
			GameEvent.ReceiveStop
		});
	}

	private void RegisterToGameEvents()
	{
		var footballGameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		
		int observerId = GetHashCode();
		
		footballGameEvents.Subscribe(observerId, gameEventsFilter, OnGameEvent);
	}

	private void UnregistertoGameEvents()
	{
		var footballGameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		
		int observerId = GetHashCode();
		
		footballGameEvents.Unsubscribe(observerId);
	}
	
	private void RegisterToActionController()
	{
		actionController = GameplayComponents.Instance.GetObjectComponent<ActionController>(StaticConf.GameComponentsID.ActionController);
		actionController.OnActionBegin += HandleOnActionBegin;
	}

	private void UnregisterToActionController()
	{
		actionController.OnActionBegin -= HandleOnActionBegin;
		actionController = null;
	}

	private void HandleOnActionBegin (int actionId, BaseActionParam actionParams)
	{
		// Besides match and training shots, tutorial shots and passes also count, so each of them
		// sounds the horn.
		bool isAShootAction = ((actionId == StaticConf.ActionHandlers.ActionShoot) 
							|| (actionId == StaticConf.ActionHandlers.TrainingShoot)
							|| (actionId == StaticConf.ActionHandlers.TutorialShoot)
							|| (actionId == StaticConf.ActionHandlers.TutorialPass));
		
		if(isAShootAction)
		{
			OnTurnBegin();
		}
	}
	
	private void OnGameEvent(GameEvent iEvent, object iParam)
	{
		switch (iEvent)
		{
			// Tutorial
			case GameEvent.Block:
				// A block plays the event sound keyed GK_Save, while a save plays the one keyed
				// GK_Repel.
				GK_Block();
				break;

			case GameEvent.Save:
				GK_Save();
				break;
			
			case GameEvent.Receive:
				ReceiveFx();
				break;
			
			case GameEvent.ReceiveStop:
				StopFx();
				break;
		}
	}
	
	void Dispose()
	{
		// Releases only the FSM subscription; the other subscriptions are removed on the tutorial
		// end state.
		if (FSMUnsubscriber != null)
		{
			FSMUnsubscriber.Dispose();
			FSMUnsubscriber = null;
		}
	}
	
	void PlayStandardAmbience()
	{
		StadiumAmbienceManager.Instance.PlayStandardAmbience();
	}

	void StopAmbience()
	{
		StadiumAmbienceManager.Instance.StopAmbience(AudioSourcePlus.AudioSourceStopMode.StopAndKeepClipForReuse);
	}
	
	public void OnTurnBegin()
	{
		// Turn stat
		GameFXManager.Instance.Play("horn");
	}	
	
	private void GK_Block()
	{
		StadiumAmbienceManager.Instance.PlayEventSound("GK_Save");
	}
	
	private void GK_Save()
	{
		StadiumAmbienceManager.Instance.PlayEventSound("GK_Repel");
	}
	
	private void ReceiveFx()
	{
		StadiumAmbienceManager.Instance.PlayEventSound("kick");
	}
	
	private void StopFx()
	{
		StadiumAmbienceManager.Instance.PlayEventSound("playerStopBall");
	}
}
