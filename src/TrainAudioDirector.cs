/*
 * Plays training-mode audio in response to game state changes from the FSM. Start subscribes to
 * the FSM. On a training start state it plays the standard ambience and subscribes to football
 * game events and the action controller; on a training end state it drops both subscriptions; on
 * menu loading it stops the ambience. Shoot actions sound a horn, success plays a win jingle, and
 * failure or out-of-play plays a loss jingle.
 */
using System;
using UnityEngine;

public class TrainAudioDirector : MonoBehaviour, IObserver<int> 
{
	IDisposable FSMUnsubscriber;
	private static TrainAudioDirector instance;
	
	// Event Handling
	private int gameEventsFilter;
	private ActionController actionController;

	
	#region IObserver
	/// <summary>
	/// States arrive as int ids and are matched against GetHashCode of the state names, so the FSM
	/// must hash the names the same way. An end state needs an earlier start state, because
	/// unregistering uses the actionController that the start branch sets.
	/// </summary>
	void IObserver<int>.OnNext(int fsmStateIdx)
	{
		// This Director reacts to this states
		if(fsmStateIdx == "train_start".GetHashCode() || fsmStateIdx == "challengeTraining_start".GetHashCode())
		{
			PlayStandardAmbience();
			RegisterToGameEvents();
			RegisterToActionController();
		}
		
		else if(fsmStateIdx == "train_end".GetHashCode() || fsmStateIdx == "challengeTraining_end".GetHashCode())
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
		// Each Awake overwrites the static instance, so Instance returns the most recently woken
		// director.
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		Init();
	}
	
	void Start() 
	{
		FSMUnsubscriber = FSM.Instance.Subscribe(this);
		// Disabling stops per-frame callbacks; FSM notifications still arrive through the
		// subscription.
		enabled = false;
	}
	
	void OnDestroy()
	{
		Dispose();
	}
	#endregion
	
	public static TrainAudioDirector Instance
	{
		get { return instance; }
	}

	void Init()
	{
		gameEventsFilter = GameEventsUtils.GetFlagsByEvents(new GameEvent[] {
			GameEvent.Success,
			GameEvent.Failure,
			GameEvent.OutOfPlay
		});
	}

	private void RegisterToGameEvents()
	{
		var footballGameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		
		// This object's hash code is the subscriber key; UnregistertoGameEvents uses the same
		// value to remove it.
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
		bool isAShootAction = ((actionId == StaticConf.ActionHandlers.ActionShoot) 
							|| (actionId == StaticConf.ActionHandlers.TrainingShoot));
		
		if(isAShootAction)
		{
			OnTurnBegin();
		}
	}
	
	private void OnGameEvent(GameEvent iEvent, object iParam)
	{
		switch (iEvent)
		{
			// Train
			case GameEvent.Success:
				TrainSuccess();
				break;

			// Out-of-play is handled the same way as a failure.
			case GameEvent.OutOfPlay:
			case GameEvent.Failure:
				TrainFailure();
				break;
		}
	}
	
	void Dispose()
	{
		// Only the FSM subscription is released here; the game event and action subscriptions are
		// dropped by the end state.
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
	
	public void TrainSuccess()
	{
		GameFXManager.Instance.PlayStoppable("musicWin_short");
	}

	public void TrainFailure()
	{
		GameFXManager.Instance.PlayStoppable("musicLost_short");
	}
	
	public void CorrectTrajectory()
	{
		// Skipped while any effect is already playing, unlike TrainSuccess, which always plays.
		if(!GameFXManager.IsPlaying)
			GameFXManager.Instance.PlayStoppable("musicWin_short");
	}
	
	public void WrongTrajectory()
	{
		if(!GameFXManager.IsPlaying)
			GameFXManager.Instance.PlayStoppable("musicLost_short");
	}
}
