using LifeEvents;
using Xunit;

public class LifeEventsTests
{
	// A bet or a match fix leaves its cache keys without a value; they still count as set, and
	// signing with or leaving a club clears exactly the gambling keys (LifeEventsLauncher's rule).
	[Fact]
	public void GamblingKeysSetWithoutValueExistAndAClubChangeClearsOnlyThem()
	{
		LifeEventsCache.Clear();
		LifeEventsCache.SetKey("generic_gamble", null);
		LifeEventsCache.SetKey("EventMatchBet", null);
		LifeEventsCache.SetKey("end_of_league_competition", 7);

		Assert.True(LifeEventsCache.KeyExists("generic_gamble"));
		Assert.Null(LifeEventsCache.GetKey("EventMatchBet"));

		LifeEventsCache.UnsetKey(StaticConf.LifeEvents.CacheKeys.Gambling.AllKeys);

		Assert.False(LifeEventsCache.KeyExists("generic_gamble"));
		Assert.False(LifeEventsCache.KeyExists("EventMatchBet"));
		Assert.Equal(new[] { "end_of_league_competition" }, LifeEventsCache.GetAllKeys());
		Assert.Equal(7, LifeEventsCache.GetKey("end_of_league_competition"));

		// Setting a key again replaces its value and keeps one entry.
		LifeEventsCache.SetKey("end_of_league_competition", 8);
		Assert.Equal(8, LifeEventsCache.GetKey("end_of_league_competition"));
		Assert.Single(LifeEventsCache.GetAllKeys());
		LifeEventsCache.Clear();
	}
}
