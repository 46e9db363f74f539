/*
 * Turns the parsed phase configuration into Phase objects registered by phase id. Each phase gets
 * its outcomes and outcome behaviours, both taken from dispatchers passed in, and its custom
 * properties. The outcome dispatcher therefore has to be built first, and one Outcome instance is
 * shared by every phase that names it.
 */
using System.Collections.Generic;

namespace MatchSimulator
{
	public class PhaseDispatcherBuilder : Builder<ObjectDispatcher<Phase>>
	{
		private ObjectDispatcher<Outcome> outcomeDispatcher;
		private ObjectDispatcher<IOutcomeBehaviour> outcomeBehaviourDispatcher;

		public PhaseDispatcherBuilder(ObjectDispatcher<Outcome> outcomeDispatcher, ObjectDispatcher<IOutcomeBehaviour> outcomeBehaviourDispatcher)
		{
			this.outcomeDispatcher				= outcomeDispatcher;
			this.outcomeBehaviourDispatcher		= outcomeBehaviourDispatcher;
		}

		public override ObjectDispatcher<Phase> Build(BaseConfigurator configurator)
		{
			// Throws InvalidCastException for any other configurator type.
			PhaseConfigurator phaseConfigurator = (PhaseConfigurator) configurator;
			ObjectDispatcher<Phase> instances = new ObjectDispatcher<Phase>();

			foreach (int phaseId in phaseConfigurator.FormattedData.PhaseIds)
			{
				int id						= phaseId;
				string name					= phaseConfigurator.FormattedData.PhaseNames[phaseId];
				Phase p						= new Phase(id, name);

				for (int a = 0; a < phaseConfigurator.FormattedData.PhaseOutcomes[phaseId].Count; ++a)
				{
					PhaseConfiguratorFormattedData.OutcomeAttrib f		= phaseConfigurator.FormattedData.PhaseOutcomes[phaseId][a];
					int outcomeId	= f.ID;
					int behaviourId	= f.BehaviourID;

					// Both lookups return null for an id the dispatcher lacks, and that null is
					// passed on to the phase.
					p.AddOutcome(outcomeDispatcher.Get(outcomeId), outcomeBehaviourDispatcher.Get(behaviourId), f.Chance, f.Factor);
				}

				foreach (KeyValuePair<string, object> props in phaseConfigurator.FormattedData.PhaseCustomProps[phaseId])
				{
					p.SetProp(props.Key, props.Value);
				}
				
				// Phases are registered in the file order kept by PhaseIds.
				instances.Add(id, p);
			}

			return instances;
		}
	}
}
