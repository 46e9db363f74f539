/*
 * Steps the match simulator one ContinueSimulation call at a time from Update. Between steps it
 * waits until the simulator reports it is no longer waiting on an actor and every registered
 * plugin has reported PluginFinished. Plugins register before Start and push their status through
 * IObserver<IGameControllerPlugin>.OnNext. Simulator reports arrive through a
 * GameControllerSimulatorObserver that calls SimulatorOnNext. At final_time the end delegate is
 * invoked; Stop ends the simulation, and Dispose releases the plugin subscriptions.
 */
using UnityEngine;
using System.Collections.Generic;
using MatchSimulator;
using System;

public class GameController : System.IDisposable, System.IObserver<IGameControllerPlugin>
{
    List<int> pluginsId = new List<int>();
    Dictionary<int, IDisposable> pluginsUnsubscribers = new Dictionary<int, IDisposable>();
    Dictionary<int, GameControllerPluginStatus> pluginsStatus = new Dictionary<int, GameControllerPluginStatus>();
    Simulator simulator;
    IDisposable simulatorUnsubscriber;
	GameControllerSimulatorObserver simulatorObserver;
	bool started;
	bool waitPlugin;
	bool waitSimulator;
	System.Action OnEndDelegate;
	
	void IObserver<IGameControllerPlugin>.OnNext(IGameControllerPlugin plugin)
	{
		int pluginId = plugin.GetPluginId();
		GameControllerPluginStatus status = plugin.GetPluginStatus();
		// A status for an unregistered ID is added rather than rejected, and it then counts in
		// CheckAllPluginsFinished.
		pluginsStatus[pluginId] = status;

		waitPlugin = !CheckAllPluginsFinished();
	}
	
	void IObserver<IGameControllerPlugin>.OnCompleted()
	{
	}
	
	void IObserver<IGameControllerPlugin>.OnError(Exception e)
	{
	}

    public bool Busy
    {
        get {
			// False before Start and after Stop, whatever the wait flags hold.
			return (waitPlugin || waitSimulator) && started;
		}
    }

	public void Start(Simulator simulator, Action onEndDelegate)
	{
		// A second Start while running is ignored, so the first simulator and delegate are kept.
		if (started == false)
		{
			this.simulator = simulator;
			started = true;
			this.OnEndDelegate = onEndDelegate;

			simulatorObserver = new GameControllerSimulatorObserver(simulator, this);
			simulator.BeginSimulation();
		}
	}
	
	public void Update()
	{
		if (started && !waitPlugin && !waitSimulator)
		{
			// Both waits are set (the plugin wait only when plugins are registered), and plugins
			// marked busy, before the step so a report during ContinueSimulation is not overwritten.
			waitSimulator = true;
			waitPlugin = pluginsId.Count > 0;
			SetAllPluginsAsBusy();
			
			SimulatorError error = simulator.ContinueSimulation();
			// On any other result both waits are cleared, so the next Update runs another step.
			if(error != SimulatorError.NoErrorExecute && error != SimulatorError.NoErrorResponse)
			{
				waitSimulator = false;
				waitPlugin = false;
			}
		}	
	}

	public void Stop()
	{
		if (started == true)
		{
			started = false;
			waitSimulator = false;
			waitPlugin = false;
			simulatorObserver.Dispose();
			simulatorObserver = null;
			
			simulator.EndSimulation();
		}
	}
	
	public void Reset()
	{
		Stop();
	}
	
	
	/* Destructor Method */
    ~GameController()
    {
        simulator = null;
        simulatorUnsubscriber = null;
        pluginsId.Clear();
        pluginsId = null;
        pluginsUnsubscribers.Clear();
        pluginsUnsubscribers = null;
        pluginsStatus.Clear();
        pluginsStatus = null;
		simulatorObserver = null;
    }

    public void Dispose()
    {
        if (simulatorUnsubscriber != null)
        {
            simulatorUnsubscriber.Dispose();
            simulatorUnsubscriber = null;
        }

        Dictionary<int, IDisposable>.Enumerator pluginsUnsubscribersIterartor = pluginsUnsubscribers.GetEnumerator();
        while (pluginsUnsubscribersIterartor.MoveNext())
        {
            if (pluginsUnsubscribersIterartor.Current.Value != null)
            {
                pluginsUnsubscribersIterartor.Current.Value.Dispose();
            }
        }

        pluginsId.Clear();
        pluginsUnsubscribers.Clear();
        pluginsStatus.Clear();
    }

    /* Unsubscribers Management */
    public void RegisterPlugin(IGameControllerPlugin plugin)
    {
        // Registration is ignored after Start. Each plugin starts as PluginFinished, and a
        // repeated plugin ID makes Dictionary.Add throw.
        if (!started)
        {
            int pluginId = plugin.GetPluginId();

            pluginsId.Add(pluginId);
            pluginsStatus.Add(pluginId, GameControllerPluginStatus.PluginFinished);
            IDisposable unsuscriber = plugin.Subscribe(this);
            pluginsUnsubscribers.Add(pluginId, unsuscriber);
        }
    }

    public void UnregisterPlugin(IGameControllerPlugin plugin)
    {
        if (!started)
        {
            int pluginId = plugin.GetPluginId();

            if (pluginsId.Contains(pluginId))
            {
                pluginsId.Remove(pluginId);
            }

            if (pluginsStatus.ContainsKey(pluginId))
            {
                pluginsStatus.Remove(pluginId);
            }

            if (pluginsUnsubscribers.ContainsKey(pluginId))
            {
                pluginsUnsubscribers[pluginId].Dispose();
                pluginsUnsubscribers.Remove(pluginId);
            }
        }
    }

	public void SimulatorOnNext(Simulator simulator)
	{
		if (simulator.DirectorStatus == DirectorInternalStatus.NoWaitingActor)
		{
			// At final_time only the end delegate runs and waitSimulator stays true, so Update
			// takes no further step.
			if (simulator.MatchData.Status == StaticConf.MatchStatus.final_time)
			{
				OnEndDelegate();
			}
			else
			{
				waitSimulator = false;
			}
		}
	}
	
	void SetAllPluginsAsBusy()
	{
		for(int i = 0; i < pluginsId.Count;++i)
		{
			int pluginid = pluginsId[i];
			pluginsStatus[pluginid] = GameControllerPluginStatus.PluginBusy;
		}
	}
	
	/// <summary>
	/// Returns true when no plugin is registered.
	/// </summary>
	bool CheckAllPluginsFinished()
	{
		Dictionary<int, GameControllerPluginStatus>.Enumerator statusIterartor = pluginsStatus.GetEnumerator();
        while (statusIterartor.MoveNext())
        {
			if(statusIterartor.Current.Value == GameControllerPluginStatus.PluginBusy)
			{
				return false;
			}
		}
		return true;
	}
}
