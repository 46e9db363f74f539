using System;
using System.Reflection;
using FootballManagement;
using GameLogic;
using UnityEngine;
using UnityEngine.StandIn;
using Utils;
using Xunit;
using ID = GameTimerComponentsInfo.ComponentsID;

// The game's timers as the boot's first scene holds them (a GameClock with GameTimedComponentInitializer): the
// energy (credits) refill, the free daily and their saved state, read against the system clock as the game does.
public class TimersTests
{
	// The first scene's GameClock (the player's scene table), on an engine with nothing else in it (the loaders, whose
	// schedulers Host.Reset ends, are dropped); the timers stand still at their full time and no saved state of theirs is left.
	static Player Start()
	{
		Host.Reset();
		foreach (Type loader in new[] { typeof(RL.ResourceLoader), typeof(ABM.AssetBundlesManager) })
			loader.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		foreach (string key in new[] { "savedCurrentTime", "savedCurrentChallengeTime", "savedCurrentFreeDailyTime" })
			PlayerPrefs.DeleteKey(key);
		Player player = TrainingTests.MainPlayer();
		FSM.Instance.Init();
		if (!FSM.Instance.System.IsInitialized())
			FSM.Instance.System.Init("options_menu", new FSMConsistencyCheck());
		MenusTests.Wake("Intro", "GameClock");
		foreach (int id in new[] { ID.CREDITS, ID.CHALLENGE, ID.FREEDAILY })
		{
			GameTimerHUB.Instance.StopTimer(id);
			GameTimerHUB.Instance.GetGameTimedComponent(id).ResetInitTime();
		}
		return player;
	}

	// The saved timers, left the given seconds ago, read back as AppInitializer does.
	static void Load(string key, float remaining, double secondsAgo)
	{
		PlayerPrefs.SetFloat(key, remaining);
		PlayerPrefs.SetString("savedDate", DateTime.Now.AddSeconds(-secondsAgo).ToBinary().ToString());
		GameTimerHUB.Instance.Load();
		PlayerPrefs.DeleteKey(key);
	}

	// Runs one-second frames (the clock ticks every other one) until the condition holds or max ticks have gone.
	static bool Ticks(Func<bool> until, int max)
	{
		for (int i = 0; i < 2 * max + 2 && !until(); i++)
			Host.Frame(1f);
		return until();
	}

	static void SetCredits(Player player, int credits)
	{
		PlayerStats stats = player.Data.Stats;
		stats.credits = credits;
		player.Data.ApplyData(stats);
	}

	// A match costs a credit of energy; once the status bar prefab's credit animation ends the refill timer runs, and the
	// credit comes back when its 900 seconds are out. At the full bar the timer stops.
	[Fact]
	public void SpentEnergyComesBackWhenItsTimerRunsOut()
	{
		Player player = Start();
		SetCredits(player, 10);
		GameInfo.RemoveStatOnPlaySinglePlayer();
		Assert.Equal(9, player.Data.Stats.credits);

		GameTimedComponent refill = GameTimerHUB.Instance.GetGameTimedComponent(ID.CREDITS);
		refill.ResetInitTime();
		int ticks = 0;
		refill.RegisterUpdateSecond(t => ticks++);
		CreditManager bar = (CreditManager)UnityEngine.Object.Instantiate(((GameObject)Prefabs.Provide(StaticConf.Game.MenuSubsistem.subsistemTopStatusBar, typeof(GameObject))).GetComponentInChildren<CreditManager>(true));
		bar.onAnimationEnd = () => { };
		bar.CreditsNoAnimation();
		Assert.True(GameTimerHUB.Instance.IsTimerRunning(ID.CREDITS));

		Assert.True(Ticks(() => player.Data.Stats.credits == 10, 1000));
		Assert.Equal(901, ticks);
		Assert.False(GameTimerHUB.Instance.IsTimerRunning(ID.CREDITS));
		Assert.Null(Host.LastException);
	}

	// The sprite of a credit icon of the status bar, whose alpha shows or hides it.
	static UISprite Icon(Credit credit)
	{
		return (UISprite)typeof(Credit).GetField("sprite", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(credit);
	}

	// On the career menu's status bar (the menu scene's page) a match's spent credit hides its icon when the bar's
	// animation ends; when the credit comes back the icon shows again. Once the infinite credits item is owned the
	// icons are dimmed, and the bar shown again keeps them dimmed.
	[Fact]
	public void StatusBarShowsACreditThatCameBackAndKeepsTheInfiniteDim()
	{
		ManagementGameInitializer.NewGame(0);
		Player player = Start();
		SetCredits(player, 10);
		MenusTests.LoadMenuScene();
		int statBar = "StatBarContent".GetHashCode();
		UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfContinueMenu);
		UIMenu.StatBarContent page = UIController.Menu.GetMenuContent<UIMenu.StatBarContent>(statBar);
		CreditManager bar = page.GetComponentInChildren<CreditManager>(true);
		Assert.Equal(1f, Icon(bar.credits[9]).alpha);

		bool ended = false;
		page.animationCreditsFinished = () => ended = true;
		GameInfo.RemoveStatOnPlaySinglePlayer();
		Assert.True(Host.RunUntil(() => ended, 60));
		Assert.Equal(0f, Icon(bar.credits[9]).alpha);

		ended = false;
		page.animationCreditsFinished = () => ended = true;
		SetCredits(player, 10);
		Assert.True(Host.RunUntil(() => ended, 60));
		Assert.Equal(1f, Icon(bar.credits[9]).alpha);

		Assert.True(player.Data.AddItem(StaticConf.Management.PlayerItemsIds.InfiniteCredits));
		UIController.Menu.HideContents(statBar);
		UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfContinueMenu);
		Assert.All(bar.credits, c => Assert.Equal(0.15f, Icon(c).alpha));
		UIController.Menu.HideContents(statBar);
		player.Data.RemoveItem(StaticConf.Management.PlayerItemsIds.InfiniteCredits);
		Assert.Null(Host.LastException);
	}

	// A career that owns the infinite credits item (the credits page's product) plays without spending energy.
	[Fact]
	public void InfiniteCreditsItemKeepsTheEnergy()
	{
		ManagementGameInitializer.NewGame(0);
		Player player = Start();
		SetCredits(player, 3);
		Assert.True(player.Data.AddItem(StaticConf.Management.PlayerItemsIds.InfiniteCredits));
		GameInfo.RemoveStatOnPlaySinglePlayer();
		Assert.Equal(3, player.Data.Stats.credits);
		player.Data.RemoveItem(StaticConf.Management.PlayerItemsIds.InfiniteCredits);
		GameInfo.RemoveStatOnPlaySinglePlayer();
		Assert.Equal(2, player.Data.Stats.credits);
	}

	// Energy saved with 300 of its 900 seconds left comes back for the time away (2000 s: two credits, 100 s to
	// the next) and its timer goes on; after a day away the bar is full and the timer waits at a full cycle.
	[Fact]
	public void EnergyRefillsForTheTimeAwayFromTheSavedRemainder()
	{
		Player player = Start();
		SetCredits(player, 5);
		Load("savedCurrentTime", 300, 2000);
		GameTimedComponent refill = GameTimerHUB.Instance.GetGameTimedComponent(ID.CREDITS);
		Assert.Equal(7, player.Data.Stats.credits);
		Assert.InRange(refill.CurrentTime, 98f, 100f);
		Assert.True(GameTimerHUB.Instance.IsTimerRunning(ID.CREDITS));

		Load("savedCurrentTime", 300, 86400);
		Assert.Equal(10, player.Data.Stats.credits);
		Assert.Equal(900f, refill.CurrentTime);
		Assert.False(GameTimerHUB.Instance.IsTimerRunning(ID.CREDITS));
	}

	// The clock saves the timers when the game goes to the background and, back in front, counts the time away:
	// half an hour gives two credits of energy.
	[Fact]
	public void ClockCountsTheEnergyForTheTimeInTheBackground()
	{
		Player player = Start();
		SetCredits(player, 5);
		GameTimerHUB.Instance.StartTimer(ID.CREDITS);
		Host.SendToAll("OnApplicationPause", true);
		Assert.Equal(900f, PlayerPrefs.GetFloat("savedCurrentTime"));

		PlayerPrefs.SetString("savedDate", DateTime.Now.AddSeconds(-1800).ToBinary().ToString());
		Host.SendToAll("OnApplicationPause", false);
		Assert.Equal(7, player.Data.Stats.credits);
		Assert.True(GameTimerHUB.Instance.IsTimerRunning(ID.CREDITS));
	}

	// The day's challenge costs 500 while the free daily timer counts; the loading_main_menu state goes on with
	// that count once the challenge prizes load, and when it runs out the daily challenge starts free.
	[Fact]
	public void FreeDailyComesWhenTheDaysTimerRunsOut()
	{
		Player player = Start();
		player.Data.StartNewChallenge(ChallengeType.TENPINCHALLENGE, 1, 0);
		player.Data.ApplyMoneyModifier(1000);
		int money = player.Data.Stats.money;
		Load("savedCurrentFreeDailyTime", 3, 0);
		Assert.False(Daily.FreeDailyReady());
		Daily.ConsumeDailyAccess(Daily.PaymentType.Money);
		Assert.Equal(money - 500, player.Data.Stats.money);

		FSMState loading = FSMStates.FSMStateLoadingMainMenu.Create();
		loading.GetType().GetMethod("LoadChallengePrizeManager", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(loading, null);
		Assert.True(Host.RunUntil(() => GameTimerHUB.Instance.IsTimerRunning(ID.FREEDAILY), 10));
		Assert.True(Ticks(() => !GameTimerHUB.Instance.IsTimerRunning(ID.FREEDAILY), 5));
		Assert.True(Daily.FreeDailyReady());
		Daily.ConsumeDailyAccess(Daily.PaymentType.Money);
		Assert.Equal(money - 500, player.Data.Stats.money);
		Assert.Null(Host.LastException);
	}

	// A free daily saved a day ago with time left is ready at once: the time away counts against it.
	[Fact]
	public void FreeDailySavedADayAgoIsReady()
	{
		Player player = Start();
		player.Data.StartNewChallenge(ChallengeType.BASKETCHALLENGE, 1, 0);
		Load("savedCurrentFreeDailyTime", 3600, 3000);
		Assert.False(Daily.FreeDailyReady());
		Load("savedCurrentFreeDailyTime", 3600, 86400);
		Assert.True(Daily.FreeDailyReady());
		Assert.False(Daily.NeedPayment());
	}

	// The daily challenge's tile on the match selector counts down to the free daily while there is no challenge,
	// asks 500 with the ticket while a paid challenge waits, and says FREE (and rests) once the day is out.
	[Fact]
	public void DailyTileShowsTheCountdownThePriceOrFree()
	{
		Player player = Start();
		player.Data.ClearChallenge();
		GameObject go = new GameObject("MatchSelectorTimePrice");
		go.SetActive(false);
		MatchSelectorTimePrice tile = go.AddComponent<MatchSelectorTimePrice>();
		tile.labelInfo = go.AddComponent<UILabel>();
		tile.spriteTicket = new GameObject("ticket").AddComponent<UISprite>();
		typeof(MatchSelectorTimePrice).GetField("animNotification", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tile, new GameObject("anim").AddComponent<Animation>());
		go.SetActive(true);
		Host.Frame();
		tile.OnActivate();

		GameTimerHUB.Instance.StartTimer(ID.FREEDAILY);
		Assert.True(Ticks(() => tile.labelInfo.text == "23:59:59", 1));
		player.Data.StartNewChallenge(ChallengeType.TENPINCHALLENGE, 1, 0);
		Host.Frame();
		Assert.Equal("500 ", tile.labelInfo.text);
		Assert.Equal(1f, tile.spriteTicket.alpha);

		GameTimerHUB.Instance.StopTimer(ID.FREEDAILY);
		Load("savedCurrentFreeDailyTime", 60, 86400);
		Host.Frame();
		Assert.Equal(LanguageLabelManager.Instance().GetText("free").ToUpper(), tile.labelInfo.text);
		Assert.Equal(0f, tile.spriteTicket.alpha);
		Assert.False(tile.enabled);
		tile.OnDeactivate();
		Assert.Null(Host.LastException);
	}

	// A won daily challenge pays its levels in event tickets (its ticket prize, loaded by loading_main_menu); while
	// the free daily counts, a ticket lets the player into the next daily, which spends it.
	[Fact]
	public void WonDailyPaysTicketsThatBuyTheNextDaily()
	{
		Player player = Start();
		FSMState loading = FSMStates.FSMStateLoadingMainMenu.Create();
		loading.GetType().GetMethod("LoadChallengePrizeManager", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(loading, null);
		Assert.True(Host.RunUntil(() => GameTimerHUB.Instance.IsTimerRunning(ID.FREEDAILY), 10));
		player.Data.StartNewChallenge(ChallengeType.TENPINCHALLENGE, 2, "ChallengeTicketPrize".GetHashCode());
		ConsumableData ticket = GameInfo.GetConsumable(StaticConf.ShopItemsNames.ticket.GetHashCode());
		int owned = GameInfo.GetNumConsumable(ticket);
		ChallengeTraining.CalculatePrizeAmount();
		ChallengeTraining.GivePrize(true);
		Assert.Equal(owned + 2, GameInfo.GetNumConsumable(ticket));
		Assert.True(Daily.NeedPayment() && Daily.CanAccessDaily(Daily.PaymentType.Ticket));
		Daily.ConsumeDailyAccess(Daily.PaymentType.Ticket);
		Assert.Equal(owned + 1, GameInfo.GetNumConsumable(ticket));
		Assert.Null(Host.LastException);
	}

	// A shop item of a new career bought with a shipping time gets its timer back when the game loads (AppInitializer runs
	// GameTimedComponentInitializer.Load); the timer leaves the hub once the shipping time is out.
	[Fact]
	public void ShippingItemTimerComesBackAtLoadAndEndsWithItsTime()
	{
		ManagementGameInitializer.NewGame(0);
		Player player = Start();
		int flat = "Flat".GetHashCode();
		Assert.True(player.Data.AddItem(flat, 1, 3));
		GameTimedComponentInitializer.Load();
		Assert.True(GameTimerHUB.Instance.IsTimerRunning(flat));
		Assert.InRange(GameTimerHUB.Instance.GetGameTimedComponent(flat).CurrentTime, 2f, 3f);
		Assert.True(Ticks(() => GameTimerHUB.Instance.GetGameTimedComponent(flat) == null, 5));
		Assert.Null(Host.LastException);
	}
}
