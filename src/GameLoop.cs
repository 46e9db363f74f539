/*
 * Drives a running match frame by frame. While enabled, Update asks the FSM for the configured
 * update state whenever the game controller is idle, then updates the controller. As an observer
 * of the Simulator, it moves into the break state at half or full time of regular or extra time,
 * and stops the game when the match ends. The expected order is SetGameController, then the
 * SetOn*State setters, then InitGame, then StartGame.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using MatchSimulator;

public class GameLoop : MonoBehaviour, IObserver<Simulator>
{
	private GameController gameController;
	
	private IDisposable simulatorUnsubscriber;
	private Simulator simulator;

	private string onStartState = String.Empty;
	private string onPauseState = String.Empty;
	private string onBreakState = String.Empty;
	private string onStopState = String.Empty;
	private string onUpdateState = String.Empty;

	/// <summary>
	/// Compared with FSM.Instance.CurrentStateHash so the update state is requested only when the
	/// FSM is not already in it.
	/// </summary>
	private int onUpdateStateHash = 0;

	// OBSERVER

	void IObserver<Simulator>.OnNext(Simulator simulator)
	{                
		switch(simulator.MatchData.Status) {
		case MatchSimulator.Const.MatchStatus.HalfRegularTime:
		case MatchSimulator.Const.MatchStatus.FullRegularTime:
		case MatchSimulator.Const.MatchStatus.HalfOverTime:
		case MatchSimulator.Const.MatchStatus.FullOverTime:
			BreakGame();
			break;
		case MatchSimulator.Const.MatchStatus.MatchEnded:
			StopGame();
			break;
		}
	}
 
	void IObserver<Simulator>.OnCompleted()
	{
	}
 
	void IObserver<Simulator>.OnError(Exception e)
	{
	}
	
	public void SetOnStartState(string state) {
		onStartState = state;
	}
	public void SetOnPauseState(string state) {
		onPauseState = state;
	}
	public void SetOnBreakState(string state) {
		onBreakState = state;
	}
	public void SetOnStopState(string state) {
		onStopState = state;
	}
	public void SetOnUpdateState(string state) {
		onUpdateState = state;
		onUpdateStateHash = state.GetHashCode();
	}

	void Awake()
	{
		// Starts disabled, so Update does nothing until StartGame, ContinueGame or
		// ResumeGameWithoutChangeState enables it.
		enabled = false;
	}

    void Update()
    {
		UpdateGame();
    }
	
	void OnDestroy()
	{
		if(simulatorUnsubscriber != null) {
			simulatorUnsubscriber.Dispose();
			simulatorUnsubscriber = null;
		}
	}

	private void SetSimulator(Simulator simulator) {
		this.simulator = simulator;
		
		// Drops the old subscription so a second InitGame does not leave this loop observing two
		// simulators.
		if(simulatorUnsubscriber != null) {
			simulatorUnsubscriber.Dispose();
		}
		simulatorUnsubscriber = simulator.SubscribeAt(0, this);
	}

	public void SetGameController(GameController gameController)
	{
		this.gameController = gameController;
	}

	public void InitGame(Simulator simulator)
	{
		SetSimulator(simulator);
		gameController.Reset();
        FSM.Instance.ChangeState(onStartState);		
	}

	public void StartGame()
	{
		gameController.Start(simulator, OnSimulationEnd);
		enabled = true;
	}

	public void PauseGame()
	{
		enabled = false;
		FSM.Instance.ChangeState(onPauseState);
	}

	private void BreakGame()
	{
		// An empty break state makes break statuses a no-op, so play continues through half time.
		if (onBreakState != String.Empty)
		{
			enabled = false;
			FSM.Instance.ChangeState(onBreakState);
		}
	}

	public void ContinueGame()
	{
		if (onUpdateState != String.Empty && FSM.Instance.CurrentStateHash != onUpdateStateHash)
		{
			FSM.Instance.ChangeState(onUpdateState);
		}
		
		enabled = true;
	}

	public void PauseGameWithoutChangeState()
	{
		enabled = false;
	}

	public void ResumeGameWithoutChangeState()
	{
		enabled = true;
	}
	
	public void StopGame()
	{
		enabled = false;
		gameController.Stop();
		FSM.Instance.ChangeState(onStopState);
	}

	public void ResetGame()
	{
	}
	
	public void SkipGame() 
	{
		// Clearing the break state makes every later BreakGame a no-op, so a skipped match runs
		// straight to MatchEnded and StopGame.
		onBreakState = String.Empty;
		
		List<Actor> players = simulator.GetActorsByFlags(MatchPlayerFlags.Main);

		foreach(Actor p in players) {
			SimulatorPlayerData d = (SimulatorPlayerData)p.ActorData;
			d.PlayFactor = 0f;            
        }
	}
	
	///////////////////////////////
	// Private
	///////////////////////////////
	private void UpdateGame()
	{
		// chiamo il prossimo effetto sono se quello attuale è terminato
        if(!gameController.Busy && onUpdateState != String.Empty && FSM.Instance.CurrentStateHash != onUpdateStateHash)
        {
            // Requested only while the controller is not busy, so the current effect finishes
            // before the next one starts.
            FSM.Instance.ChangeState(onUpdateState);
        }
        
        // The controller is updated on every enabled frame, whether or not the state changed.
        gameController.Update();
	}
	
	private void OnSimulationEnd()
	{
	}
}
