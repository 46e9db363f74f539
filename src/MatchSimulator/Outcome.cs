/*
 * Runs a match simulation: a Simulator coordinates a Director, its Actors and its observers, while
 * Phase and Outcome hold lookup tables and forward execution to behaviour objects they are given.
 * BeginSimulation must come first, because ContinueSimulation does nothing until running is set.
 * Each step asks the director what to do, stamps the director's SimulationData, dispatches to the
 * requested actor, and routes the reply back through Response to the director.
 */
using System;
using System.Collections.Generic;

namespace MatchSimulator
{
	public class Outcome
	{
		public Outcome (int id, string name)
		{
			ID = id;
			Name = name;
		}

		public int ID { get; private set; }
		public string Name { get; private set; }

		public void UpdateSimulationData (IOutcomeBehaviour outcomeBehaviour, SimulationData simulationData)
		{
			outcomeBehaviour.UpdateSimulationData (simulationData);
		}
	}

	public class Phase
	{
		/// <summary>
		/// The four tables are keyed by Outcome.ID and filled together by AddOutcome, so an ID
		/// present in one is present in all.
		/// </summary>
		private Dictionary<int, float> outcomesChance = new Dictionary<int, float> ();
		private Dictionary<int, float> outcomesFactor = new Dictionary<int, float> ();
		private Dictionary<int, Outcome> outcomes = new Dictionary<int, Outcome> ();
		private Dictionary<int, IOutcomeBehaviour> outcomesBehaviours = new Dictionary<int, IOutcomeBehaviour> ();
		private Dictionary<string, object> customProp = new Dictionary<string, object> ();

		public Phase (int id, string name)
		{
			ID = id;
			Name = name;
		} 


		public int ID { get; private set; }
		public string Name { get; private set; }
		public Dictionary<int, float> OutcomesChance {
			get {
				return outcomesChance;
			}
		}
		public Dictionary<int, float> OutcomesFactor {
			get {
				return outcomesFactor;
			}
		}
		public Dictionary<int, Outcome> Outcomes {
			get {
				return outcomes;
			}
		}
		public Dictionary<int, IOutcomeBehaviour> OutcomesBehaviour {
			get {
				return outcomesBehaviours;
			}
		}
		public void SetProp (string key, object propValue)
		{
			if (customProp.ContainsKey (key)) {
				customProp [key] = propValue;
			} else {
				customProp.Add (key, propValue);
			}
		}
		public void UnsetProp (string key)
		{
			if (customProp.ContainsKey (key))
				customProp.Remove (key);
		}
		public object GetProp (string key)
		{
			// The indexer throws KeyNotFoundException for an absent key, so callers check HasProp
			// first when a prop is optional.
			return customProp [key];
		}
		public bool HasProp (string key)
		{
			return customProp.ContainsKey (key);
		}

		public void AddOutcome (Outcome outcome, IOutcomeBehaviour behaviour, float chance, float factor)
		{
			// Dictionary.Add throws on a duplicate ID, and this first Add throws before any other
			// table changes, so the four tables stay in step.
			outcomesChance.Add (outcome.ID, chance);
			outcomesFactor.Add (outcome.ID, factor);
			outcomes.Add (outcome.ID, outcome);
			outcomesBehaviours.Add (outcome.ID, behaviour);
		}

		public void Execute (Action<SimulationData> responseCallback, IPhaseBehaviour phaseBehaviour, SimulationData simulationData)
		{
			phaseBehaviour.Execute (this, responseCallback, simulationData);
		}
	}

	public class Simulator : IObservable<Simulator>
	{
		/// <summary>
		/// UID is this instance's hash code and is the signature passed to the director and the
		/// actors on each call. simulationUID is re-rolled by each BeginSimulation.
		/// </summary>
		private int UID;
		private int simulationUID;
		private int phaseCount;
		private Director director;
		private bool running;
		private List<Actor> actors = new List<Actor> ();
		private List<IObserver<Simulator>> observers = new List<IObserver<Simulator>> ();
		private SimulatorError lastContinueResult = SimulatorError.ErrorNotYetStarted;

		public Simulator (int id, Director director)
		{
			ID = id;
			UID = this.GetHashCode ();
			this.director = director;
		}

		public int ID { get; private set; }

		~Simulator ()
		{
			actors.Clear ();
			actors = null;
			director = null;
			observers.Clear ();
			observers = null;
		}

		public void AddActor (Actor actor)
		{
			actors.Add (actor);
		}
		public Actor GetActorById (int actorId)
		{
			for (int a = 0; a < actors.Count; a++) {
				if (actors [a].ID == actorId)
					return actors [a];
			}
			return null;
		}
		public Actor[] GetAllActors ()
		{
			return actors.ToArray ();
		}

		public List<Actor> GetActorsByFlags (int flags)
		{
			List<Actor> returnValues = new List<Actor> ();

			for (int i = 0; i < actors.Count; i++) {
				// A match on any shared flag bit counts: flags 6 and actor flags 2 give 2 > 0.
				// Only the top-level actors and their direct children are searched.
				if ((actors [i].ActorData.Flags & flags) > 0) {
					returnValues.Add (actors [i]);
				}
				if (actors [i].Actors.Count > 0) {
					for (int a = 0; a < actors [i].Actors.Count; a++) {
						if ((actors [i].Actors [a].ActorData.Flags & flags) > 0) {
							returnValues.Add (actors [i].Actors [a]);
						}
					}
				}
			}
			return returnValues;
		}

		private void Execute (Actor actor, SimulationData simulationData)
		{
			// Observers are notified before the actor runs and again from Response after it
			// replies.
			NotifyObservers ();
			actor.Execute (new Action<SimulationData> (Response), simulationData);
		}

		private void Response (SimulationData simulationData)
		{
			director.UpdateData (UID);
			NotifyObservers ();
		}

		public void BeginSimulation ()
		{
			if (!running) {
				// Range with int arguments excludes the maximum, so the value is 1 to 999.
				simulationUID = UnityEngine.Random.Range (1, 1000);
				director.BeginSimulation (UID, this, actors);

				for (int i = 0; i < actors.Count; i++) {
					actors [i].BeginSimulation (UID);
				}

				running = true;
			}
		}

		public SimulatorError ContinueSimulation ()
		{
			// Reset on each call, so a call while not running reports ErrorNotYetStarted instead
			// of the previous result.
			lastContinueResult = SimulatorError.ErrorNotYetStarted;
			if (running) {
				lastContinueResult = director.ContinueSimulation (UID, actors);
				if (lastContinueResult == SimulatorError.NoErrorExecute) {
					// BeginSimulation does not reset phaseCount, so simulationNumber keeps rising
					// across runs: after 5 executed steps, the next run's first step gets 6.
					phaseCount++;
					director.SimulationData.simulatorSignature = UID;
					director.SimulationData.simulationUID = simulationUID;
					director.SimulationData.simulationNumber = phaseCount;
					Actor actor = GetActorById (director.SimulationData.RequestData.ActorId);
					Execute (actor, director.SimulationData);

				} else if (lastContinueResult == SimulatorError.NoErrorResponse) {
					// The director asks only for the reply stage here, so no actor runs and
					// phaseCount stays the same.
					Response (director.SimulationData);
				}
			}
			return lastContinueResult;
		}
		public void EndSimulation ()
		{
			if (running) {
				director.EndSimulation (UID);

				for (int i = 0; i < actors.Count; i++) {
					actors [i].EndSimulation (UID);
				}

				running = false;
			}
		}

		private void NotifyObservers ()
		{
			for (int i = 0; i < observers.Count; i++) {
				observers [i].OnNext (this);
			}
		}

		public IDisposable SubscribeAt (int index, IObserver<Simulator> observer)
		{
			// Observers are notified in list order, so index sets this observer's turn.
			// List.Insert throws for an index below zero or above Count.
			observers.Insert (index, observer);
			return new Unsubscriber (observers, observer);
		}
		public IDisposable Subscribe (IObserver<Simulator> observer)
		{
			observers.Add (observer);
			return new Unsubscriber (observers, observer);
		}

		private class Unsubscriber : IDisposable
		{
			private List<IObserver<Simulator>> _observers;
			private IObserver<Simulator> _observer;

			public Unsubscriber (List<IObserver<Simulator>> observers, IObserver<Simulator> observer)
			{
				_observers = observers;
				_observer = observer;
			}

			public void Dispose ()
			{
				// Only the first matching entry is removed, so an observer that subscribed twice
				// needs each handle disposed. Disposing twice does nothing because of the Contains
				// check.
				if (_observer != null && _observers.Contains (_observer))
					_observers.Remove (_observer);
			}
		}

		public BaseMatchData MatchData {
			get {
				return director.MatchData;
			}
		}
		public SimulationData SimulationData {
			get {
				return director.SimulationData;
			}
		}
		public DirectorInternalStatus DirectorStatus {
			get {
				return director.Status;
			}
		}
		public BaseDirectorData DirectorData {
			get {
				return director.DirectorData;
			}
		}
		public SimulatorError LastContinueResult {
			get { return lastContinueResult; }
		}
	}
}
