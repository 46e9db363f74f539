/*
 * Bundles the outcome dispatcher and the outcome-behaviour dispatcher. Both are set once in the
 * constructor, and their private setters stop them from being replaced afterwards.
 */
using UnityEngine;

namespace MatchSimulator
{
public class BehaviourResources {
	public BehaviourResources(ObjectDispatcher<Outcome> outcomeDispatcher, ObjectDispatcher<IOutcomeBehaviour> outcomeBehaviourDispatcher ) {
		
		OutcomeDispatcher           = outcomeDispatcher;
		OutcomeBehaviourDispatcher  = outcomeBehaviourDispatcher;
	}

	public ObjectDispatcher<Outcome> OutcomeDispatcher {
		get;
		private set;
	}
	
	public ObjectDispatcher<IOutcomeBehaviour> OutcomeBehaviourDispatcher {
		get;
		private set;
	}
}
}
