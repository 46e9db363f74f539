using System.Reflection;
using SocialLib;
using UIMenu;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Facebook (the plain SocialLib stand-in: never signed in) and ads (the InMobi stand-in: no fill) as the menus
// and states call them.
public class SocialTests
{
	static int LoadingLocks()
	{
		return (int)typeof(Loading).GetField("externalOperations", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
	}

	// The multiplayer page's login: input is blocked while Facebook answers; not signed in, it is given
	// back on the answer and the page stays on its login button.
	[Fact]
	public void MultiplayerLoginWithoutFacebookGivesInputBack()
	{
		MenusTests.Wake("Intro", "MenuCollider");
		PageMultiplayerMenuContent page = (PageMultiplayerMenuContent)Object.Instantiate(((GameObject)Prefabs.Provide(StaticConf.Game.MenuSubsistem.subsistemMultiplayerMenu, typeof(GameObject))).GetComponentsInChildren<PageMultiplayerMenuContent>(true)[0]);
		page.Initialize();

		page.OnFacebookLoginClick();
		Assert.False(UIController.Menu.IsInputEnable);
		Host.Frame();

		Assert.True(UIController.Menu.IsInputEnable);
		Assert.False(SocialManager.Instance.IsLogged(SocialNetwork.Facebook));
		Object.DestroyImmediate(page.gameObject);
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
