/*
 * Builds a tree of simulation actors. Each actor has a swappable behaviour, a data object,
 * per-phase maps and a named command table that the behaviour fills at construction. Data is held
 * twice: an untouched original and a working clone that the simulation changes and EndSimulation
 * restores. BeginSimulation and EndSimulation recurse into the children and bind each actor to one
 * simulator UID. Execute and Response then form a one-request-at-a-time handshake gated by that
 * UID, and behaviour notifications are passed on to the subscribed observers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MatchSimulator
{
public class Actor : IObservable<ActorBehaviourNotify>
{
    public readonly System.Guid InstanceID;

    /// <summary>
    /// Child actors; BeginSimulation and EndSimulation recurse into them.
    /// </summary>
    private List<Actor> actors = new List<Actor>();

    private BaseActorData actorData;
    private BaseActorData actorDataOriginalCopy;
    private IActorBehaviour actorBehaviour;

    /// <summary>
    /// -1 means the actor is not bound to any simulator.
    /// </summary>
    private int connectedSimulatorUID = -1;

    private bool running;
    /// <summary>
    /// True from an accepted Execute until its Response; an Execute arriving in between is ignored.
    /// </summary>
    private bool waitingResponse;

    private Dictionary<int, Phase> phases = new Dictionary<int, Phase>();
    private Dictionary<int, IPhaseBehaviour> phaseBehaviours = new Dictionary<int, IPhaseBehaviour>();
    private Dictionary<string, BCMD> commands = new Dictionary<string, BCMD>();
    private List<IObserver<ActorBehaviourNotify>> observers = new List<IObserver<ActorBehaviourNotify>>();

    private Action<SimulationData> responseCallback;

    public Actor(int id, string name, IActorBehaviour behaviour, BaseActorData iActorData)
    {
        InstanceID = Guid.NewGuid();

        ID = id;
        Name = name;

        actorBehaviour = behaviour;
        actorDataOriginalCopy = iActorData;
        // Cloned so that runtime changes never touch the original copy.
        actorData = (BaseActorData)actorDataOriginalCopy.Clone();

        // The behaviour registers its commands into this actor's table, which ExecuteCommand then
        // looks up.
        actorBehaviour.Bind(commands);
        actorBehaviour.BindNotifyCallback(ExecBehaviourNotify);
    }

    public int ID { get; private set; }

    public string Name { get; private set; }

    public List<Actor> Actors
    {
        get { return actors; }
    }

    public BaseActorData ActorData
    {
        get { return actorData; }
    }

    public bool Running
    {
        get { return running; }
    }

    public Dictionary<int, IPhaseBehaviour> PhaseBehaviours
    {
        get { return phaseBehaviours; }
    }

    public Dictionary<int, Phase> Phases
    {
        get { return phases; }
    }

    /// <summary>
    /// Ignored while running.
    /// </summary>
    public void SetBehaviour(IActorBehaviour behaviour)
    {
        if (!running)
            actorBehaviour = behaviour;
    }

    /// <summary>
    /// Returns a new clone of the original, not the working data that ActorData exposes.
    /// </summary>
    public BaseActorData GetActorData()
    {
        return (BaseActorData)actorDataOriginalCopy.Clone();
    }

    /// <summary>
    /// Ignored while running; otherwise it replaces the original and resets the working copy from
    /// it.
    /// </summary>
    public void SetActorData(BaseActorData actorData)
    {
        if (!running)
        {
            actorDataOriginalCopy = actorData;
            this.actorData = (BaseActorData)actorDataOriginalCopy.Clone();
        }
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate phaseId, whereas SetPhaseBehaviour overwrites.
    /// </summary>
    public void AddPhase(int phaseId, Phase phase)
    {
        phases.Add(phaseId, phase);
    }

    public void SetPhaseBehaviour(int phaseId, IPhaseBehaviour phaseBehaviour)
    {
        if (!phaseBehaviours.ContainsKey(phaseId))
            phaseBehaviours.Add(phaseId, phaseBehaviour);
        else
            phaseBehaviours[phaseId] = phaseBehaviour;
    }

    /// <summary>
    /// A call on an actor that is already running is ignored entirely, children included. The
    /// actor's own behaviour begins before its children's.
    /// </summary>
    public void BeginSimulation(int simulatorUID)
    {
        if (!running)
        {
            running = true;
            connectedSimulatorUID = simulatorUID;
            actorBehaviour.BeginSimulation(this);

            for (int i = 0; i < actors.Count; i++)
                actors[i].BeginSimulation(simulatorUID);
        }
    }

    /// <summary>
    /// Only the UID that started the run can end it. The working data is recloned from the
    /// original, so changes made during the simulation are dropped.
    /// </summary>
    public void EndSimulation(int simulatorUID)
    {
        if (running && connectedSimulatorUID == simulatorUID)
        {
            running = false;
            waitingResponse = false;
            connectedSimulatorUID = -1;
            actorBehaviour.EndSimulation(this);
            actorData = (BaseActorData)actorDataOriginalCopy.Clone();

            for (int i = 0; i < actors.Count; i++)
                actors[i].EndSimulation(simulatorUID);
        }
    }

    public void AddActor(Actor actor)
    {
        actors.Add(actor);
    }

    /// <summary>
    /// Searches direct children only, not grandchildren.
    /// </summary>
    public Actor GetActorByID(int actorId)
    {
        for (int i = 0; i < actors.Count; i++)
        {
            if (actors[i].ID == actorId)
                return actors[i];
        }

        return null;
    }

    /// <summary>
    /// An unknown commandId gives null, the same as a command that returns null.
    /// </summary>
    public object ExecuteCommand(string commandId, CmdProps props)
    {
        if (commands.ContainsKey(commandId))
            return commands[commandId].Execute(props);

        return null;
    }

    /// <summary>
    /// Accepted only while running, with a matching signature and no request pending; otherwise it
    /// is dropped and the callback is never called. The stored callback is invoked by Response.
    /// </summary>
    public void Execute(Action<SimulationData> responseCallback, SimulationData simulationData)
    {
        if (running && connectedSimulatorUID == simulationData.simulatorSignature && !waitingResponse)
        {
            this.responseCallback = responseCallback;
            waitingResponse = true;
            actorBehaviour.Execute(this, simulationData);
        }
    }

    /// <summary>
    /// waitingResponse is cleared first and UpdateData runs before the callback, so the callback
    /// sees the updated data and may start a new Execute.
    /// </summary>
    public void Response(SimulationData simulationData)
    {
        if (running && connectedSimulatorUID == simulationData.simulatorSignature && waitingResponse)
        {
            waitingResponse = false;
            actorBehaviour.UpdateData(this, simulationData);
            responseCallback(simulationData);
        }
    }

    /// <summary>
    /// Subscribing the same observer twice adds it twice, so it is notified twice.
    /// </summary>
    public IDisposable Subscribe(IObserver<ActorBehaviourNotify> observer)
    {
        observers.Add(observer);
        return new ObservableUnsubscriber<ActorBehaviourNotify>(observers, observer);
    }

    /// <summary>
    /// Observers are notified in subscription order.
    /// </summary>
    private void ExecBehaviourNotify(ActorBehaviourNotify notification)
    {
        for (int i = 0; i < observers.Count; i++)
            observers[i].OnNext(notification);
    }
}
}
