/*
 * Assembles an Actor from the parsed actor configuration. It looks up the name, flags and
 * behaviour id for a config id and attaches every phase held by the shared phase dispatcher. It
 * then applies the per-phase behaviours that the config names and attaches sub-actors. A sub-actor
 * is taken from the caller's list when one with a matching ID exists, and is built recursively
 * otherwise.
 */
using System;
using System.Collections.Generic;
using MatchSimulator;

public class ActorBuilder
{
	private ActorConfigurator actorConfigurator;
	private ObjectFactory<int, IActorBehaviour> actorBehaviourFactory;
	private ObjectDispatcher<IPhaseBehaviour> phaseBehaviourDispatcher;
	private ObjectDispatcher<Phase> phaseDispatcher;

	public ActorBuilder (ActorConfigurator  actorConfigurator, 
						 ObjectFactory<int, IActorBehaviour> actorBehaviourFactory, 
						 ObjectDispatcher<IPhaseBehaviour> phaseBehaviourDispatcher,
						 ObjectDispatcher<Phase> phaseDispatcher)
	{
		this.actorConfigurator			= actorConfigurator;
		this.actorBehaviourFactory		= actorBehaviourFactory;
		this.phaseBehaviourDispatcher	= phaseBehaviourDispatcher;
		this.phaseDispatcher			= phaseDispatcher;
	}

	~ActorBuilder ()
	{
		actorConfigurator			= null;
		actorBehaviourFactory		= null;
		phaseBehaviourDispatcher	= null;
		phaseDispatcher				= null;
	}

	public Actor Build (int uniqueActorId, int actorId, BaseActorData actorData, List<Actor> subActors = null)
	{
		// An actorId missing from the configuration throws KeyNotFoundException at the name
		// lookup, before anything is built.
		ActorConfiguratorFormattedData configuratorData = actorConfigurator.FormattedData;
		string name		= configuratorData.ActorNames[actorId];
		int flags		= configuratorData.ActorFlags[actorId];
		int behaviourId	= configuratorData.ActorBehaviours[actorId];

		// The factory creates a new behaviour for each actor, whereas the phase behaviours below
		// come from a dispatcher that holds one shared instance per id.
		IActorBehaviour behaviour = actorBehaviourFactory.New(behaviourId);
		// The config flags are OR-ed into the caller's data rather than replacing it, so bits the
		// caller already set survive.
		actorData.Flags |= flags;

		Actor actor = new Actor(uniqueActorId, name, behaviour, actorData);

		// Every phase the dispatcher holds is attached first, so the per-phase behaviours that
		// follow can target any of them.
		Dictionary<int, Phase>.Enumerator phaseEnum		= phaseDispatcher.GetEnumerator();
		while (phaseEnum.MoveNext())
		{
			KeyValuePair<int, Phase> dispatcher = phaseEnum.Current;
			actor.AddPhase(dispatcher.Key, dispatcher.Value);
		}

		// Parsing adds a map here for every configured actor, so this lookup never misses once the
		// name lookup above has succeeded.
		Dictionary<int, int>.Enumerator phaseBehaviourEnum	= configuratorData.ActorPhaseBehaviours[actorId].GetEnumerator();
		while (phaseBehaviourEnum.MoveNext())
		{
			KeyValuePair<int, int> phaseBehaviour = phaseBehaviourEnum.Current;
			int phaseId				= phaseBehaviour.Key;
			int phaseBehaviourId	= phaseBehaviour.Value;

			IPhaseBehaviour phaseBehaviourInstance = phaseBehaviourDispatcher.Get(phaseBehaviourId);
			actor.SetPhaseBehaviour(phaseId, phaseBehaviourInstance);
		}

		if (configuratorData.ActorSubActorsUID[actorId].Count > 0)
		{
			Actor subActor = null;
			for (int a = 0; a < configuratorData.ActorSubActorsUID[actorId].Count; ++a)
			{
				// The uid list keeps config order, and the uid is both the key into the uid-to-id
				// map and the unique id given to a freshly built sub-actor.
				int subactorUID = configuratorData.ActorSubActorsUID[actorId][a];
				int subActorId = configuratorData.ActorSubActorsUID_ID[actorId][subactorUID];

				subActor = GetActorByIDFromList(subactorUID, subActors);
				if (subActor == null)
				{
					// Example: if uid U, whose config id is I, is not found in subActors, this
					// calls Build(U, I, new DefaultActorData(), subActors) and then sets the
					// pooled flag; reused sub-actors keep their own flags.
					subActor = Build(subactorUID, subActorId, new DefaultActorData(), subActors);
					subActor.ActorData.Flags |= (int)EActorFlag.ACTOR_FLAG_POOLED;
				}

				actor.AddActor(subActor);
			}
		}

		return actor;
	}

	/// <summary>
	/// Linear search comparing each actor's ID with the given id; it returns null for a null list
	/// or when nothing matches.
	/// </summary>
	private Actor GetActorByIDFromList(int actorId, List<Actor> actors)
	{
		if (actors != null)
		{
			for (int a = 0; a < actors.Count; ++a)
			{
				if (actors[a].ID == actorId)
				{
					return actors[a];
				}
			}
		}

		return null;
	}
}
