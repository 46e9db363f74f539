/*
 * Builds one Outcome for each entry of an OutcomeConfigurator's id-to-name map and registers it in
 * a dispatcher by id, so that phases can share it.
 */
using System.Collections.Generic;

namespace MatchSimulator
{
	public class OutcomeDispatcherBuilder : Builder<ObjectDispatcher<Outcome>>
	{
		public OutcomeDispatcherBuilder()
		{

		}

		public override ObjectDispatcher<Outcome> Build(BaseConfigurator configurator)
		{
			ObjectDispatcher<Outcome> instances	= new ObjectDispatcher<Outcome>();

			// Throws InvalidCastException if given any other configurator type.
			OutcomeConfigurator outcomeConfigurator = (OutcomeConfigurator) configurator;
			foreach (KeyValuePair<int, string> idName in outcomeConfigurator.FormattedData.outcomesIdName)
			{
				int outcomeId		= idName.Key;
				string outcomeName	= idName.Value;

				instances.Add(outcomeId, new Outcome(outcomeId, outcomeName));
			}

			return instances;
		}
	}
}
