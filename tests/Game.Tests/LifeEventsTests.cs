using System.Linq;
using FootballManagement;
using LifeEvents;
using UIMenu;
using UnityEngine;
using UnityEngine.StandIn;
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

	// With the match selector shown (its page filed active in the menus, the next league match prepared) after a
	// played match, the mandatory extractor gives the coach's low energy warning only while the main player's energy
	// is under 51; its OK marks the match's events as seen (match_timestamp), so it comes again only after the next match.
	[Fact]
	public void LowEnergyWarningIsGivenOnceAfterAMatchOnlyWhenEnergyIsLow()
	{
		ManagementGameInitializer.NewGame(0);
		ManagementDataManager data = ManagementDataManager.GetInstance();
		MainPlayerGeneration.MainPlayerFirstContract(data.GetTeamById(new TeamId("ITA_1".GetHashCode(), "ITA".GetHashCode()), TeamNotFoundReaction.LoadTeamsAsset));
		Scheduler.Instance.ScheduleCompetitionsAndMatches();
		ManagementScheduler.HandleDataOnPrePlayMatch();
		Host.Reset();
		MenusTests.LoadMenuScene();
		PageMatchSelectorContent page = (PageMatchSelectorContent)Object.Instantiate(((GameObject)Prefabs.Provide(StaticConf.Game.MenuSubsistem.subsistemMatchSelector, typeof(GameObject))).GetComponentsInChildren<PageMatchSelectorContent>(true)[0]);
		page.Initialize();
		page.IS_ACTIVE = true;
		LifeEventsManager.Instance.Init();
		try
		{
			LifeEventsManager.Instance.EnableExtractor(StaticConf.LifeEvents.ExtractorId.Mandatory);
			LifeEventModifiers.AlignTimestamps("match_timestamp");
			Assert.Null(LowEnergyWarning(60f));

			LifeEvent warning = LowEnergyWarning(30f);
			Assert.NotNull(warning);
			warning.ApplyChoice(warning.GetInfo().Choices[0]);
			Assert.Null(LowEnergyWarning(30f));

			LifeEventModifiers.AlignTimestamps("match_timestamp");
			Assert.Same(warning, LowEnergyWarning(30f));
		}
		finally
		{
			LifeEventsManager.Instance.Reset();
			UIController.Menu.UnSubscribeMenuContent(page);
			Host.Reset();
		}
	}

	// An event that makes its requirements in CreateRequirements and CreateEnablingRequirements, with no Set hook of
	// its own, keeps both: it is enabled only if its enabling requirement holds when it is made, and available only
	// while its requirement holds, on every call.
	[Fact]
	public void AnEventWithoutSetHooksKeepsAndChecksTheRequirementsItMade()
	{
		LifeEventsCache.Clear();
		try
		{
			Assert.False(new CacheKeyEvent().IsAvailable());

			LifeEventsCache.SetKey(CacheKeyEvent.EnablingKey);
			LifeEvent lifeEvent = new CacheKeyEvent();
			Assert.False(lifeEvent.IsAvailable());
			Assert.False(lifeEvent.IsAvailable());

			LifeEventsCache.SetKey(CacheKeyEvent.RequiredKey);
			Assert.True(lifeEvent.IsAvailable());
		}
		finally
		{
			LifeEventsCache.Clear();
		}
	}

	class CacheKeyRequirements : LifeEventBaseRequirements
	{
		readonly string key;

		public CacheKeyRequirements(string key)
		{
			this.key = key;
		}

		protected override bool CheckRequirements()
		{
			return LifeEventsCache.KeyExists(key);
		}

		protected override void ResetRequirements()
		{
		}
	}

	class CacheKeyEvent : LifeEvent
	{
		public const string EnablingKey = "test_enabling_key";
		public const string RequiredKey = "test_required_key";

		public CacheKeyEvent()
			: base("TestCacheKeyEvent", LifeEventStyle.Default)
		{
		}

		protected override LifeEventInfo CreateEventInfo()
		{
			return null;
		}

		protected override void CreateRequirements(out LifeEventBaseRequirements requirements)
		{
			requirements = new CacheKeyRequirements(RequiredKey);
		}

		protected override void CreateEnablingRequirements(out LifeEventBaseRequirements requirements)
		{
			requirements = new CacheKeyRequirements(EnablingKey);
		}
	}

	static LifeEvent LowEnergyWarning(float energy)
	{
		PlayerData player = ManagementDataManager.GetInstance().MainPlayer.Data;
		PlayerStats stats = player.Stats;
		stats.energy = energy;
		player.ApplyData(stats);
		LifeEvent[] events;
		LifeEventsManager.Instance.ExtractEventFrom(StaticConf.LifeEvents.ExtractorId.Mandatory, out events);
		return events == null ? null : events.FirstOrDefault(e => e.EventID == EventLowEnergy.eventId);
	}
}
