using LifeEvents;
using UnityEngine;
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
		LifeEventsCache.Clear();
	}

	// Setting a key again replaces its value and keeps one entry.
	[Fact]
	public void SettingACacheKeyAgainReplacesItsValue()
	{
		LifeEventsCache.Clear();
		LifeEventsCache.SetKey("fans_performance_check", 1);
		LifeEventsCache.SetKey("fans_performance_check", 2);

		Assert.Equal(2, LifeEventsCache.GetKey("fans_performance_check"));
		Assert.Single(LifeEventsCache.GetAllKeys());
		LifeEventsCache.Clear();
	}

	// A new career forgets the storylines' progress and the shown-tutorial flags, and no other pref.
	[Fact]
	public void NewCareerClearsStorylinesAndEventFlagsOnly()
	{
		PlayerPrefs.SetInt("storyline_tutorial_intro", 3);
		PlayerPrefs.SetInt("tutorial_calendar_ui", 0);
		PlayerPrefs.SetInt("lifeEventsTestOther", 5);

		StaticConf.LifeEvents.PlayerPref.Clear();
		StaticConf.LifeEvents.Storylines.Clear();

		Assert.False(PlayerPrefs.HasKey("storyline_tutorial_intro"));
		Assert.False(PlayerPrefs.HasKey("tutorial_calendar_ui"));
		Assert.Equal(5, PlayerPrefs.GetInt("lifeEventsTestOther"));
		PlayerPrefs.DeleteKey("lifeEventsTestOther");
	}
}
