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

	// A two-page event shown in an indicator popup (IndicatorPopup) as the menus show a life event's: each page shows
	// its title and text and puts the arrow (ArrowIndicator, from the match resources) over the target that the
	// indicators key to it. An OK pressed while the last page's text is still typed only completes the text: the
	// popup stays with its arrow; the next OK closes it and gives the arrow back.
	[Fact]
	public void IndicatorPopupShowsEachPageWithItsArrow()
	{
		Host.Reset();
		MenusTests.LoadMenuScene();
		GameObject arrow = new GameObject("ArrowIndicator");
		arrow.transform.parent = new GameObject("arrowPivot").transform;
		arrow.transform.parent.parent = new GameObject("arrowRoot").transform;
		Prefabs.Fill(arrow.AddComponent<UIIndicatorManagedObject>(), 2);
		arrow.SetActive(false);
		MatchResourcesManager.Instance.Set(StaticConf.Tags.ArrowIndicator, arrow);
		GameObject panel = new GameObject("IndicatorPopup");
		panel.AddComponent<UIPanel>();
		IndicatorPopup popup = panel.AddComponent<IndicatorPopup>();
		popup.contentIdName = "IndicatorPopup";
		Prefabs.Fill(popup, 4);
		popup.Initialize();
		Transform target = new GameObject("target").transform;
		target.position = new Vector3(3f, 4f, 0f);
		Transform okButton = new GameObject("okButton").transform;
		okButton.position = new Vector3(-2f, -5f, 0f);
		EventCustomization pages = new EventCustomization(2);
		pages.SetPage("IndicatorTitle1", "IndicatorText1");
		pages.SetPage("IndicatorTitle2", "IndicatorText2");
		try
		{
			UIController.Menu.ShowPopup("IndicatorPopup".GetHashCode(), new PopupEventParam
			{
				eventId = "IndicatorEvent",
				eventInfo = new LifeEventInfo(pages, new LifeEventChoice(Choices.Ok)),
				indicators = new System.Collections.Generic.Dictionary<int, IndicatorInfo> { { 0, new IndicatorInfo(target) }, { 1, new IndicatorInfo(okButton) } },
			});
			Host.Frame();
			Assert.True(popup.IsActive);
			Assert.True(arrow.activeSelf);
			Assert.Equal(target.position, arrow.transform.parent.position);
			Assert.Equal("IndicatorTitle1", MenusTests.Widget<UILabel>(popup, "titleLabel").text);
			Assert.Equal("IndicatorText1", MenusTests.Widget<UILabel>(popup, "descriptionLabel").text);

			popup.SendMessage("NextPressed");
			Assert.True(arrow.activeSelf);
			Assert.Equal(okButton.position, arrow.transform.parent.position);
			Assert.Equal("IndicatorTitle2", MenusTests.Widget<UILabel>(popup, "titleLabel").text);
			Assert.Equal("IndicatorText2", MenusTests.Widget<UILabel>(popup, "descriptionLabel").text);

			System.Reflection.FieldInfo held = typeof(IndicatorPopup).GetField("currIndicatorGO", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			popup.SendMessage("OkPressed");
			Host.Frame();
			Assert.True(popup.IsActive);
			Assert.Same(arrow, held.GetValue(popup));
			popup.SendMessage("OkPressed");
			Assert.True(Host.RunUntil(() => !popup.IsActive, 100));
			Assert.Null(held.GetValue(popup));
		}
		finally
		{
			UIController.Menu.UnSubscribePopupContent(popup);
			Host.Reset();
		}
	}
}
