using System.Reflection;
using FootballManagement;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Facebook (the SocialLib stand-in: one local user signs in) and ads (the InMobi stand-in: no fill) as the menus
// and states call them.
public class SocialTests
{
	static int LoadingLocks()
	{
		return (int)typeof(Loading).GetField("externalOperations", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
	}

	// The main menu's Facebook login signs the local user in: its answer swaps the login button for the logout
	// button (a tap lands only on a shown button), and the logout swaps them back.
	[Fact]
	public void MainMenuLoginSwapsToLogoutAndBack()
	{
		string log = PlayingTests.Play(System.IO.Path.Combine(Host.DataPath, "login-" + System.Guid.NewGuid().ToString("N")), @"
press MainMenuContent OnFBLoginPressed
swipe MainMenuContent/FBLogoutGO 0 0 1
press MainMenuContent OnFBLogoutPressed
swipe MainMenuContent/FBLoginGO 0 0 1
");
		Assert.Contains("Facebook: signed in as Local User", log);
	}

	// The credits page's free credits: after the login an app request goes to friends, and its answer grants 2
	// credits (8 fill the 10) and closes the page.
	[Fact]
	public void FreeCreditsAfterAnAppRequestAddTwoCredits()
	{
		string log = PlayingTests.PlayCareerAfterTheIntro(@"
press MainMenuContent OnButtonContinuePressed
press StatBarContent OnButtonCreditsPressed
press CreditsMenuContent OnButtonGratisCreditsPressed
press StatBarContent OnButtonCreditsPressed
show
", data =>
		{
			PlayerStats stats = data.MainPlayer.Data.Stats;
			stats.credits = 8;
			data.MainPlayer.Data.ApplyData(stats);
		});
		Assert.Contains("Facebook: app request sent to friends: ZenmeLor: Play to ZenmeLor", log);
		Assert.Contains("label CreditsMenuContent/labelTime: CreditsFull", log);
	}

	// The relations page's fans row: its share popup's yes posts the season's statistics, and the fans' relation
	// rises by the share's 10 (from 0.5 to 0.6 of its bar).
	[Fact]
	public void FansShareRaisesTheFansRelation()
	{
		string log = PlayingTests.PlayCareerAfterTheIntro(@"
press MainMenuContent OnButtonContinuePressed
press NavBarContentHome/navBar PagePreviewPressed NavBarContentHome/navBar/mScrollview/Page 1
press PageStatusMenuContent/PageRelationContentButton OnButtonPressed
press PageRelationContent/teamRelationGrid/grid/elemPrefab#3 OnBtPressed
show
press PopupContentChooseWithIconMenu YesPressed
frames 60
show
");
		Assert.Contains("Facebook: feed posted: StatisticOfKey", log);
		Assert.Matches(@"elemPrefab#3/sliderValue/slider: 0\.5\n(.|\n)*Facebook: feed posted(.|\n)*elemPrefab#3/sliderValue/slider: 0\.6\n", log);
	}

	// A menu's loading asks for an interstitial (the SDK started as the main menu does): the loading
	// screen waits for it, and the stand-in's no-fill a frame later lets it go on.
	[Fact]
	public void InterstitialWithoutFillReleasesTheLoadingScreen()
	{
		Host.Reset();
		PlayerPrefs.DeleteKey("PPREF_ADV_DISABLED");
		InMobiWrapper.Instance.CreateInMobi();
		InMobi.GetInstance().Init("app", InMobiWrapper.Instance.AdvertisementEvent);
		int locks = LoadingLocks();

		InMobiWrapper.Instance.LoadInterstitial();
		Assert.Equal(locks + 1, LoadingLocks());
		Host.Frame();

		Assert.Equal(locks, LoadingLocks());
	}

	// A bought ad disabler (its saved flag) holds at the next start: no interstitial is asked for.
	[Fact]
	public void BoughtAdDisablerStopsAdsAfterRestart()
	{
		PlayerPrefs.SetInt("PPREF_ADV_DISABLED", 1);
		InMobiWrapper ads = new InMobiWrapper();
		ads.CreateInMobi();
		int locks = LoadingLocks();

		ads.LoadInterstitial();

		Assert.True(ads.HasPurchasedAdvDisabler);
		Assert.Equal(locks, LoadingLocks());
		PlayerPrefs.DeleteKey("PPREF_ADV_DISABLED");
	}
}

// The debug menu's pages.
public class DebugPagesTests
{
	// A dragged debug window keeps its place: closing it saves its position.
	[Fact]
	public void ClosedDebugWindowSavesItsPosition()
	{
		GameObject go = new GameObject("DebugWindow");
		go.AddComponent<DebugWindow>();
		go.transform.localPosition = new Vector3(12f, -40f, 3f);

		Object.DestroyImmediate(go);

		Assert.Equal(12f, PlayerPrefs.GetFloat("DebugWindowX"));
		Assert.Equal(-40f, PlayerPrefs.GetFloat("DebugWindowY"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("DebugWindowZ"));
	}

	// The debug scene object is made once: a second copy (the loading scene opened again) removes itself.
	[Fact]
	public void DebugSceneObjectIsKeptOnce()
	{
		GameObject first = new GameObject("DebugSceneLoad");
		first.AddComponent<DebugSceneLoad>();
		Host.Frame();
		GameObject second = new GameObject("DebugSceneLoad");
		second.AddComponent<DebugSceneLoad>();
		Host.Frame();
		Host.Frame();

		Assert.True(first != null);
		Assert.True(second == null);
	}
}
