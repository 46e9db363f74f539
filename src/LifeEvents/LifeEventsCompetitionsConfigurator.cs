/*
 * Registers the league end, cup end, national competition out of scope and
 * EventAgentEndSubursCompetition events, each with 0 as the second argument.
 */
namespace LifeEvents
{
	public class LifeEventsCompetitionsConfigurator : LifeEventsConfigurator
	{
        protected override void Configure()
        {
            RegisterEvent(new EventEndLeagueCompetition(), 0);
            RegisterEvent(new EventEndCupCompetition(), 0);

            RegisterEvent(new EventNationalCompetitionOutOfScope(), 0);

            RegisterEvent(new EventAgentEndSubursCompetition(), 0);
        }
    }
}
