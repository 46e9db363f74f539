/*
 * Subscribes to the simulator when constructed and forwards each OnNext report to its
 * GameController's SimulatorOnNext; completion and errors are ignored.
 */
using UnityEngine;
using MatchSimulator;
using System;

public class GameControllerSimulatorObserver : IObserver<Simulator>
{
	private GameController gameController;
	private IDisposable unsubscriber;
	
	public GameControllerSimulatorObserver(Simulator iSimulator, GameController iGameController)
	{
		gameController = iGameController;
        unsubscriber = iSimulator.Subscribe(this);
	}
	
    void IObserver<Simulator>.OnNext(Simulator simulator)
    {
        gameController.SimulatorOnNext(simulator);
    }
	
    void IObserver<Simulator>.OnCompleted()
    {		
    }
	
    void IObserver<Simulator>.OnError(Exception e)
    {
    }
	
	/// <summary>
	/// Ends the subscription; GameController.Stop calls this.
	/// </summary>
	public void Dispose()
	{
		unsubscriber.Dispose();
		unsubscriber = null;
		gameController = null;
	}
}
