using System.Reflection;
using FootballManagement;
using UIMenu;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// New game and the career menus, opened in the menu scene as the game opens them.
public class CareerTests : System.IDisposable
{
	// After each test its scene goes, and the pools and loaders of the footballers are made anew (as at the start):
	// their objects and the scheduler that runs the loaders were in that scene; the footballers' manager stops
	// listening to the career.
	public void Dispose()
	{
		Host.Reset();
		object players = typeof(PlayerManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		ManagementDataManager data = ManagementDataManager.GetInstance();
		foreach (object source in new object[] { MatchPlayer.GetInstance(), data, data.MainPlayer })
			for (System.Type t = source == null ? null : source.GetType(); players != null && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(source) is System.Delegate handlers)
						foreach (System.Delegate handler in handlers.GetInvocationList())
							if (handler.Target == players)
								f.SetValue(source, System.Delegate.Remove((System.Delegate)f.GetValue(source), handler));
		foreach (System.Type single in new[] { typeof(MatchResourcesManager), typeof(RL.ResourceLoader), typeof(ABM.AssetBundlesManager), typeof(FootballResourceManager), typeof(PlayerManager) })
			single.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		TaskSchedulerManager.Instance.DestroyController(0);
	}

	// The item shop's nav bar, as its subsistem loads, holds a page for each category that ItemShopManager adds
	// (Conf/ItemsShop/ItemsShopInfo), so a life event's shop choice (LifeEventModifiers.OpenShopPage) finds the
	// page that it names.
	[Fact]
	public void ShopNavBarHoldsTheShopCategoriesPages()
	{
		ManagementGameInitializer.NewGame(0);
		Dispose();
		MenusTests.LoadMenuScene();
		NavBarContentShop shop = UIController.Menu.GetMenuContent<NavBarContentShop>("NavBarContentShop".GetHashCode());

		PagePreview[] pages = shop.GetComponentInChildren<NavigationBar>(true).GetPages();
		Assert.Equal("AirplaneShopMenuContent", pages[4].menuContentID);
		Assert.Equal("NAVBARAIRPLANE", MenusTests.Widget<UILabel>(pages[4], "labelPagePreview").text);
	}

	// The new game page, opened as the new_game_menu state opens it, starts a career at week 1 of year 1; the name and surname typed
	// in it, after the last step's Next, are the career's main player's, who signs with the tutorial team.
	[Fact]
	public void NewGamePageCreatesTheCareersMainPlayer()
	{
		ManagementGameInitializer.NewGame(0);
		Dispose();
		// The footballers that the page dresses, in the pool as the first scene's TagBag fills it, with their looks
		// loaded as the loading_main_menu state loads them.
		Host.AssetProvider = Prefabs.Provide;
		Schema.TagBag tags = new GameObject("TagBag").AddComponent<Schema.TagBag>();
		foreach (string tag in new[] { "Player", "Teammate", "Opponent", "GoalkeeperTeammate", "Goalkeeper" })
			tags.tags.Add(new Schema.TagDefinitions(tag) { Amount = 1, Obj = (GameObject)Prefabs.Provide("Players/" + tag, typeof(GameObject)), Group = "players" });
		MatchResourcesManager.Instance.SetTagBag(tags);
		MatchResourcesManager.Instance.LoadGroup("players");
		GameObject baker = new GameObject("SoccerBaker");
		baker.SetActive(false);
		baker.AddComponent<TextureBaker>();
		baker.AddComponent<SoccerNameBaker>();
		baker.AddComponent<SoccerBaker>();
		Prefabs.SetUp(baker, null);
		baker.SetActive(true);
		PlayerManager.Instance.Skin.PreloadSkins(null);
		PlayerManager.Instance.Hair.PreloadHair(null);
		Assert.True(Host.RunUntil(() => FootballResourceManager.Instance.Contains(new HairSetLoaderParam()), 60));

		PageNewGameContent page = Open<PageNewGameContent>("PageNewGameContent");
		Host.Frame();
		Assert.Null(Host.LastException);
		UIInput.current = new GameObject("input").AddComponent<UIInput>();
		UIInput.current.value = "Mario";
		page.setName();
		UIInput.current.value = "Rossi";
		page.setLastName();
		for (int i = 0; i <= PageNewGameContent.PAGE_IDX_BODY_FEAT; i++)
			page.OnNextButtonPressed();

		PlayerData player = ManagementDataManager.GetInstance().MainPlayer.Data;
		Assert.Equal("Mario", player.Name);
		Assert.Equal("Rossi", player.Surname);
		Assert.Equal(FootballManagement.TeamType.Tutorial, ManagementDataManager.GetInstance().MainPlayer.Club.Data.Type);
		Assert.Equal(new WeekOfYear() { year = 1, week = 1 }, ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime);
	}

	// A page of the career menus (of the player's prefab, as the program shows it), opened in the menu scene by its
	// content id.
	static T Open<T>(string id) where T : IMenuContent
	{
		MenusTests.LoadMenuScene();
		UIController.Menu.ShowContentsPushUndoAndHideAll(id.GetHashCode());
		return UIController.Menu.GetMenuContent<T>(id.GetHashCode());
	}

	static Team Club(string id)
	{
		return ManagementDataManager.GetInstance().GetTeamById(new TeamId(id.GetHashCode(), "ITA".GetHashCode()), TeamNotFoundReaction.LoadTeamsAsset);
	}

	// The contract page shows the club contract that the main player signed: the club, its league and the match
	// salary of the contract.
	[Fact]
	public void ContractPageShowsTheSignedClubContract()
	{
		ManagementGameInitializer.NewGame(0);
		Team club = Club("ITA_1");
		MainPlayerGeneration.MainPlayerFirstContract(club);
		Host.Reset();
		PageYourContractContent page = Open<PageYourContractContent>("PageYourContractContent");

		PlayerContract signed = ManagementDataManager.GetInstance().MainPlayer.SignedClubContract;
		Assert.Same(club, signed.Contractor);
		Assert.Equal(club.Data.Name, MenusTests.Widget<UILabel>(MenusTests.Widget<UIContract>(page, "offers"), "teamLabel").text);
		Assert.Equal("Italy - " + club.CurrentLeague.FullName, MenusTests.Widget<UILabel>(page, "labelDivision").text);
	}

	// The stadium page's league table after the main player's club lost 0-2: its goal difference is the goals
	// scored less those taken, -2, and the winner's 2.
	[Fact]
	public void LeagueTableShowsTheGoalDifferenceWithItsSign()
	{
		ManagementGameInitializer.NewGame(0);
		MainPlayerGeneration.MainPlayerFirstContract(Club("ITA_1"));
		Scheduler.Instance.ScheduleCompetitionsAndMatches();
		ManagementScheduler.HandleDataOnPrePlayMatch();
		FootballManagement.Match match = MatchPlayer.GetInstance().ActiveMatchInPlay.match;
		match.matchData.goalsHomeTeam = match.HomeTeam.MainPlayerPlaysHere() ? 0 : 2;
		match.matchData.goalsAwayTeam = 2 - match.matchData.goalsHomeTeam;
		MatchPlayer.GetInstance().CompleteMatch(match);
		Host.Reset();
		// The page shows its tables once the intro's tutorial is done (the pref that its end sets).
		PlayerPrefs.SetInt("storyline_tutorial_intro", 3);
		try
		{
			PageContinueMenuStadiumContent page = Open<PageContinueMenuStadiumContent>("PageContinueMenuStadiumContent");
			Host.RunUntil(() => false, 30);
			string[] differences = System.Array.ConvertAll(page.GetComponentsInChildren<UILabel>(true), l => l.name == "goalsDifferenceCount" ? l.text : null);
			Assert.Contains("-2", differences);
			Assert.Contains("2", differences);
		}
		finally
		{
			PlayerPrefs.DeleteKey("storyline_tutorial_intro");
		}
	}

	// A renegotiation of the signed contract, its raise slider at the popup's full +100%: the gauge's arrow swings, a
	// press while it is inside the win range accepts, and the contract page shows the doubled salary.
	[Fact]
	public void ContractNegotiationStoppedInTheWinRangeRaisesTheSalary()
	{
		ManagementGameInitializer.NewGame(0);
		MainPlayerGeneration.MainPlayerFirstContract(Club("ITA_1"));
		Host.Reset();
		PageYourContractContent page = Open<PageYourContractContent>("PageYourContractContent");
		PlayerContract signed = ManagementDataManager.GetInstance().MainPlayer.SignedClubContract;
		int salary = signed.Data.matchMoney;
		page.ContractNegotiate();
		PopupMessageNegotiation popup = UIController.Menu.GetPopupContent<PopupMessageNegotiation>("PopupNegotiation".GetHashCode());
		GaugeSlider gauge = MenusTests.Widget<GaugeSlider>(popup, "sliderGauge");
		Assert.True(Host.RunUntil(() => gauge.Value > gauge.MinWinRange && gauge.Value < gauge.MaxWinRange, 300));
		popup.SendMessage("OnNegotiatePressed");
		Host.RunUntil(() => false, 60);

		Assert.Equal(2 * salary, signed.Data.matchMoney);
		Assert.Equal("PopupContractNegotiationSucces", MenusTests.Widget<UILabel>(UIController.Menu.GetPopupContent<PopupMessageOk>("PopupContentOk".GetHashCode()), "messageLabel").text);
		Assert.Equal(2 * salary + "[808080]", MenusTests.Widget<UILabel>(MenusTests.Widget<UIContract>(page, "offers"), "contractFieldGrid/grid/elemPrefab/field").text);
	}

	// The day recap lists the week of the main player's next match: its league (of Italy) and week, and the two
	// matches of the four clubs' round, unplayed, the main player's club among them.
	[Fact]
	public void DayRecapListsTheWeekOfTheMainPlayersMatch()
	{
		ManagementGameInitializer.NewGame(0);
		Team club = Club("ITA_1");
		MainPlayerGeneration.MainPlayerFirstContract(club);
		Scheduler.Instance.ScheduleCompetitionsAndMatches();
		ManagementScheduler.HandleDataOnPrePlayMatch();
		Host.Reset();
		PageDayRecapContent page = Open<PageDayRecapContent>("PageDayRecapContent");

		Assert.StartsWith("Italy - ", page.leagueLabel.text, System.StringComparison.OrdinalIgnoreCase);
		Match match = MatchPlayer.GetInstance().ActiveMatchInPlay.match;
		Assert.Equal("WEEK " + match.matchData.calendarTime.week, page.weekLabel.text);
		UIMatchElem[] rows = page.GetComponentsInChildren<UIMatchElem>();
		Assert.Equal(2, rows.Length);
		string shown = string.Join(",", System.Array.ConvertAll(rows, r => MenusTests.Widget<UILabel>(r, "homeTeam").text + "-" + MenusTests.Widget<UILabel>(r, "awayTeam").text));
		Assert.Contains(club.Data.Name.ToUpper(), shown);
		Assert.All(rows, r => Assert.Equal(string.Empty, MenusTests.Widget<UILabel>(r, "goalsHomeTeam").text));
	}

	// The sponsors page lists the sponsors by level with their money, the one the main player gained (the first
	// level asks nothing of a new player) at full alpha, the next one dimmed.
	[Fact]
	public void SponsorsPageShowsTheSponsorTheMainPlayerGained()
	{
		ManagementGameInitializer.NewGame(0);
		ManagementDataManager.GetInstance().MainPlayer.UpdateSponsors();
		Host.Reset();
		PageSponsorContent page = Open<PageSponsorContent>("PageSponsorContent");

		UISponsorElem[] rows = page.GetComponentsInChildren<UISponsorElem>();
		Assert.Equal(new[] { "Local Bakery 500", "Fast Shoes 2000" }, System.Array.ConvertAll(rows, r => MenusTests.Widget<UILabel>(r, "mName").text + " " + MenusTests.Widget<UILabel>(r, "bonus").text));
		Assert.Equal(new[] { 1f, 0.5f }, System.Array.ConvertAll(rows, r => MenusTests.Widget<UIWidgetAlpha>(r, "alpha").Alpha));
	}
}
