using System;
using System.IO;
using System.Reflection;
using GameProducts;
using UIMenu;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Menus, their sounds and settings.
public class MenusTests
{

	// The music source takes the saved options (volume, and "MusicMuted" 0 meaning muted) when it
	// wakes; MusicManager plays once per section and stops.
	[Fact]
	public void MusicTakesTheSavedOptionsAndPlaysOncePerSection()
	{
		Host.Reset();
		PlayerPrefs.SetFloat("MusicVolume", 0.3f);
		PlayerPrefs.SetInt("MusicMuted", 0);
		var music = new GameObject("Music");
		AudioSource source = music.AddComponent<AudioSource>();
		music.AddComponent<MusicAudioSourceInit>();

		Assert.Equal(0.3f, MusicAudioSource.Volume);
		Assert.True(MusicAudioSource.MuteState);
		Assert.True(source.mute);
		Assert.Equal(0.3f, source.volume, 3);

		var clip = new AudioClip();
		Assert.Equal(MusicManager.PlayMusicResult.DidPlay, MusicManager.Instance.PlayMusic(MusicManager.MusicSection.Menu, clip));
		Assert.True(MusicManager.Instance.IsPlaying);
		Assert.True(source.loop);
		Assert.Equal(MusicManager.PlayMusicResult.DidntPlayCauseAlreadyInSection, MusicManager.Instance.PlayMusic(MusicManager.MusicSection.Menu, new AudioClip()));
		Assert.Same(clip, source.clip);

		Assert.Equal(MusicManager.StopMusicResult.DidStop, MusicManager.Instance.StopMusic(AudioSourcePlus.AudioSourceStopMode.StopAndRemoveClipReference));
		Assert.False(MusicManager.Instance.IsPlaying);
		Assert.Null(source.clip);
		Assert.Equal(MusicManager.StopMusicResult.DidntStopBecauseAlreadyStopped, MusicManager.Instance.StopMusic(AudioSourcePlus.AudioSourceStopMode.StopAndKeepClipForReuse));
	}

	// A second crowd sound goes to the free crowd source, and the one playing fades out over half a
	// second (AudioProcessor, in the frame loop) and is stopped without its clip.
	[Fact]
	public void NewCrowdSoundFadesOutThePlayingOne()
	{
		Host.Reset();
		StadiumAudioSource.CreateStadiumAudioSource(new GameObject("Stadium"), true, "CrowdAmbienceSource");
		StadiumAudioSource.Volume = 1f;
		AudioSourcePlus first = StadiumAudioSource.GetSourceCrowd(0);
		AudioSourcePlus second = StadiumAudioSource.GetSourceCrowd(1);

		StadiumAudioSource.PlayCrowd(new AudioClip());
		Assert.True(first.IsPlaying);
		StadiumAudioSource.PlayCrowd(new AudioClip());
		Assert.True(second.IsPlaying);
		float start = Time.time;

		Host.Frame();
		Host.Frame();
		Host.Frame();
		Host.Frame();
		Assert.True(first.IsPlaying);
		Assert.InRange(first.ActualVolumePerc, 0.01f, 0.99f);

		Assert.True(Host.RunUntil(() => !first.IsPlaying, 60));
		Assert.True(Time.time - start >= 0.45f);
		Assert.Null(first.Clip);
		Assert.True(second.IsPlaying);
		Assert.Equal(1f, second.ActualVolumePerc);
	}

	internal static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				f.SetValue(target, value);
				return;
			}
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	// The widget of the page's part of that name.
	internal static W Widget<W>(Component owner, string name) where W : Component
	{
		return owner.transform.Find(name).GetComponent<W>();
	}

	// ---- the Menu scene as the player's scene table holds it (Boot.BuildRoots): the first scene's blocking collider (kept
	// across scenes), the UI root that subsistems attach to and MenuContentInitializer (as the player sets it up, with the
	// scene's always loaded atlases) wake; the scene's others (LevelLoaded, which moves the FSM on, the menu player, its
	// camera, music, stadium audio, life events) stay asleep. MenuLoader instantiates the player's subsistem prefabs.
	internal static void LoadMenuScene()
	{
		FSM.Instance.Init();
		if (!FSM.Instance.System.IsInitialized())
			FSM.Instance.System.Init("options_menu", new FSMConsistencyCheck());
		Host.AssetProvider = Prefabs.Provide;
		Host.SceneBuilder = scene =>
		{
			Wake("Intro", "MenuCollider");
			Wake(scene, "UI Root", "MenuContentInitializer");
		};
		Application.LoadLevel("Menu");
		Host.Frame();
	}

	// The roots of a scene of the player's table, built as the player builds them; those named wake (but one already
	// awake, kept across scenes), the others stay asleep.
	internal static void Wake(string scene, params string[] names)
	{
		foreach (GameObject root in new Boot(line => { }).BuildRoots(scene))
			root.SetActive(Array.IndexOf(names, root.name) >= 0 && GameObject.Find(root.name) == null);
	}

	// The options page, opened as the main menu's Options button does, shows the saved settings; a toggle
	// changed on it is saved when it closes, and the page shows it after the menu scene is loaded again.
	[Fact]
	public void OptionsPageSavesAToggledSettingThatItShowsNextTime()
	{
		string saved = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA");
		string folder = Path.Combine(Path.GetTempPath(), "menus-options-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", folder);
		Host.DataPath = null;
		try
		{
			Host.Reset();
			PlayerPrefs.SetFloat("MainVolume", 0.8f);
			int id = "OptionsMenuContent".GetHashCode();

			LoadMenuScene();
			UIController.Menu.ShowContentsPushUndoAndHideAll(id);
			OptionsMenuContent page = UIController.Menu.GetMenuContent<OptionsMenuContent>(id);
			Assert.True(page.IsActive && page.gameObject.activeInHierarchy);
			Assert.Equal(0.8f, Widget<UISlider>(page, "MainVolume").value, 3);
			UIToggle vibration = Widget<UIToggle>(page, "VibrationCheckbox");
			Assert.True(vibration.value);

			vibration.onChange.Add(new EventDelegate(page, "OnVibrationEnableStateChanged"));
			vibration.SendMessage("OnClick");
			Assert.False(Vibration.enabled);
			UIController.Menu.HideContents(id);
			Assert.False(page.gameObject.activeSelf);

			LoadMenuScene();
			UIController.Menu.ShowContentsPushUndoAndHideAll(id);
			page = UIController.Menu.GetMenuContent<OptionsMenuContent>(id);
			Assert.False(Widget<UIToggle>(page, "VibrationCheckbox").value);
			Assert.False(UIController.Menu.InExecution());
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", saved);
			Host.DataPath = null;
			Directory.Delete(folder, true);
		}
	}

	// The in-app shop page lists the game's own gold and cash products (InAppPurchase/MoneyGoldShopProducts) once
	// the billing stand-in answers, cheapest first, at the store's prices.
	[Fact]
	public void ShopPageListsTheGameProductsAtTheStorePrices()
	{
		ResetShop();
		try
		{
			PageSelectionIAPContent page = OpenShop();

			UIProduct[] gold = page.transform.Find("goldGrid").GetComponentsInChildren<UIProduct>();
			Assert.Equal(6, gold.Length);
			Assert.Equal("gold6", Widget<UILabel>(gold[0], "titleLabel").text);
			Assert.Equal("€: 1.79", Widget<UILabel>(gold[0], "priceLabel").text);
			Assert.Equal("1K Gold", Widget<UILabel>(gold[0], "bonusLabel").text);
			Assert.Equal("gold1", Widget<UILabel>(gold[5], "titleLabel").text);
			Assert.Equal("coin1", Widget<UILabel>(page.transform.Find("coinGrid").GetComponentsInChildren<UIProduct>()[0], "titleLabel").text);
			Assert.False(page.transform.Find("waitPanel").gameObject.activeSelf);
			Collider shopButton = Widget<BoxCollider>(UIController.Menu.GetMenuContent<StatBarShopButtonMenuContent>("StatBarShopButtonMenuContent".GetHashCode()), "col");
			Assert.False(shopButton.enabled);
		}
		finally
		{
			ResetShop();
		}
	}

	// On a device whose locale writes decimals with a comma (and groups digits with a space), the shop lists
	// the products at the store's prices all the same: the game keeps them dotted.
	[Fact]
	public void ShopPageListsTheProductsUnderACommaLocale()
	{
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		var comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = " ";
		System.Globalization.CultureInfo.CurrentCulture = comma;
		ResetShop();
		try
		{
			UIProduct[] gold = OpenShop().transform.Find("goldGrid").GetComponentsInChildren<UIProduct>();
			Assert.Equal(6, gold.Length);
			Assert.Equal("€: 1.79", Widget<UILabel>(gold[0], "priceLabel").text);
		}
		finally
		{
			System.Globalization.CultureInfo.CurrentCulture = culture;
			ResetShop();
		}
	}

	// Buying a product on the shop page asks the store, which answers unpaid: the connecting popup gives way
	// to the failed purchase message, and the career's gold stays as it was.
	[Fact]
	public void ShopPagePurchaseIsUnpaidAndGrantsNothing()
	{
		FootballManagement.ManagementGameInitializer.NewGame(0);
		int gold = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Stats.gold;
		ResetShop();
		try
		{
			PopupMessage connecting = StartAGoldPurchase();
			PopupMessageOk failed = UIController.Menu.GetPopupContent<PopupMessageOk>("PopupContentOk".GetHashCode());
			Assert.True(Host.RunUntil(() => failed.IsActive, 10));

			Assert.False(connecting.IsActive);
			Assert.Equal(LanguageLabelManager.Instance().GetText("InAppPurchaseFailedPurchase"), Widget<UILabel>(failed, "messageLabel").text);
			Assert.Equal(gold, FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Stats.gold);
		}
		finally
		{
			ResetShop();
		}
	}

	// The connecting popup of a purchase is shown with no callback: its Back button does nothing and throws nothing, and
	// the store's answer still comes.
	[Fact]
	public void ShopPageConnectingPopupsButtonWithoutCallbackDoesNothing()
	{
		FootballManagement.ManagementGameInitializer.NewGame(0);
		ResetShop();
		try
		{
			PopupMessage connecting = StartAGoldPurchase();
			connecting.ButtonPressed();
			Assert.True(Host.RunUntil(() => UIController.Menu.GetPopupContent<PopupMessageOk>("PopupContentOk".GetHashCode()).IsActive, 10));
		}
		finally
		{
			ResetShop();
		}
	}

	// The countdown (InGameTimerContent, as the control training shows it) reaches zero and calls its end callback,
	// which ends the training's command, once; the content stays shown while the menu hides it.
	[Fact]
	public void CountdownCallsItsEndOnce()
	{
		Host.Reset();
		var content = new GameObject("InGameTimerContent");
		InGameTimerContent timer = content.AddComponent<InGameTimerContent>();
		Set(timer, "timerLabel", new GameObject("timerLabel").AddComponent<UILabel>());
		Set(timer, "pulseAnimation", content.AddComponent<Animation>());
		int ends = 0;
		timer.endCallBack = () => ends++;
		timer.TimeVal = 0.5f;

		Assert.True(Host.RunUntil(() => ends > 0, 100));
		for (int i = 0; i < 10; i++)
			Host.Frame();
		Assert.Equal(1, ends);
	}

	// The store and its purchase manager are one per process: each shop test starts (and leaves) them as new.
	static void ResetShop()
	{
		Set(InAppShop.Instance, "shopResult", InAppShop.ProductsResult.PRODUCTS_NOT_AVAILABLES);
		Set(InAppPurchase.Instance, "instance", null);
	}

	// The shop page with its product grids and the two bars that it locks, opened in the menu scene once the
	// store has answered (at the prices set here).
	static PageSelectionIAPContent OpenShop()
	{
		string[] euros = { "1,79 €", "4,49 €", "8,99 €", "17,99 €", "44,99 €", "89,99 €" };
		for (int i = 0; i < euros.Length; i++)
		{
			GoogleIAB.SetPriceForTest("gold" + (6 - i), euros[i]);
			GoogleIAB.SetPriceForTest("coin" + (i + 1), euros[i]);
		}
		PurchaseDispatcher.Instance.Init();
		Host.Reset();
		int id = "PageSelectionIAPContent".GetHashCode();

		LoadMenuScene();
		UIController.Menu.ShowContentsPushUndoAndHideAll(id);
		PageSelectionIAPContent page = UIController.Menu.GetMenuContent<PageSelectionIAPContent>(id);
		GameObject selection = page.transform.Find("selectionPanel").gameObject;
		Assert.True(page.transform.Find("waitPanel").gameObject.activeSelf);
		Assert.True(Host.RunUntil(() => selection.activeSelf, 10));
		return page;
	}

	// A purchase of the shop page's dearest gold product: the connecting popup that it shows while the store answers.
	static PopupMessage StartAGoldPurchase()
	{
		PageSelectionIAPContent page = OpenShop();
		Host.Frame();
		page.transform.Find("goldGrid").GetComponentsInChildren<UIProduct>()[5].OnClickButton();
		PopupMessage connecting = UIController.Menu.GetPopupContent<PopupMessage>("PopupContent".GetHashCode());
		Assert.True(connecting.IsActive);
		return connecting;
	}

	// The statistics page of a new career shows the main player's five skills (with equipment), as text and on
	// the sliders; picking a row moves the highlighter to it.
	[Fact]
	public void StatisticsPageShowsTheSkillsOfTheCareersPlayer()
	{
		FootballManagement.ManagementGameInitializer.NewGame(0);
		Host.Reset();
		int id = "PageStatisticsMenuContent".GetHashCode();

		LoadMenuScene();
		UIController.Menu.ShowContentsPushUndoAndHideAll(id);
		PageStatisticsMenuContent page = UIController.Menu.GetMenuContent<PageStatisticsMenuContent>(id);
		FootballManagement.FootballSkillsData skills = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip;
		int[] shown = { skills.power, skills.control, skills.technique, skills.endurance, skills.vision };
		Assert.True(skills.power > 0);
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(shown[i].ToString(), page.uiTrainingSelector[i].uiValue.text);
			Assert.Equal(shown[i] / 100f, page.uiTrainingSelector[i].uiSlider.value, 3);
		}

		page.uiTrainingSelector[3].transform.localPosition = new Vector3(0f, -180f, 0f);
		page.uiTrainingSelector[3].SendMessage("OnClick");
		Assert.Equal(-180f, Widget<UISprite>(page, "highLighter").transform.localPosition.y, 3);
	}

	// A button's setSprite with an atlas name shows the sprite from the atlas of that name (as the game's atlas registry
	// holds it); the atlas that the button had keeps its name.
	[Fact]
	public void ButtonSpriteSwitchesToTheNamedAtlas()
	{
		Host.Reset();
		UIAtlas shared = new GameObject("SharedAtlas").AddComponent<UIAtlas>();
		UIAtlas named = new GameObject("NamedAtlas").AddComponent<UIAtlas>();
		UIAtlasComponent.Instance.AddAtlas("ButtonTestAtlas", named);
		try
		{
			UISprite image = new GameObject("image").AddComponent<UISprite>();
			image.atlas = shared;
			UIButtonConfigurator button = new GameObject("button").AddComponent<UIButtonConfigurator>();
			Set(button, "buttonImage", image);

			button.setSprite("icon", "ButtonTestAtlas");
			Assert.Equal("icon", image.spriteName);
			Assert.Same(named, image.atlas);
			Assert.Equal("SharedAtlas", shared.name);
		}
		finally
		{
			UIAtlasComponent.Instance.RemoveAtlas("ButtonTestAtlas");
		}
	}

	// A grid filler's hidden element, enabled by its name, is shown, counted among the active ones and laid out
	// in the grid after the one already shown.
	[Fact]
	public void GridElementEnabledByNameIsShownAndLaidOut()
	{
		Host.Reset();
		UIGrid grid = new GameObject("grid").AddComponent<UIGrid>();
		UIGridFiller filler = new GameObject("filler").AddComponent<UIGridFiller>();
		Set(filler, "elemPrefab", new GameObject("elem"));
		Set(filler, "grid", grid);
		Set(filler, "elemsGameObject", new System.Collections.Generic.List<GameObject>());
		GameObject[] elems = filler.AddElemRange(new[] { "a", "b" });
		filler.DisactivateSubset("b");
		Assert.Equal(1, filler.Count);

		Assert.Same(elems[1], filler.EnableElem("b"));
		Assert.True(elems[1].activeSelf);
		Assert.Equal(2, filler.Count);
		Assert.Same(elems[1], filler[1]);
		Assert.Equal(new Vector3(grid.cellWidth, 0f, 0f), elems[1].transform.localPosition);
	}

	// A personal coach pressed up from level 4 to 5 of his 41 keeps his staff button: it still takes presses once the
	// staff grid is refreshed.
	[Fact]
	public void PersonalCoachAtLevelFiveKeepsHisUpgradeButton()
	{
		FootballManagement.ManagementGameInitializer.NewGame(0);
		Host.Reset();
		FootballManagement.Player player = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
		PlayerStaffData staff = player.Data.Staff;
		staff.personalCoachLevel = 4;
		player.Data.ApplyData(staff);
		GameObject elem = new GameObject("elem");
		Set(elem.AddComponent<UIStaffElem>(), "icon", elem.AddComponent<UISprite>());
		elem.AddComponent<BoxCollider>();
		UIStaffFiller filler = new GameObject("filler").AddComponent<UIStaffFiller>();
		Set(filler, "elemPrefab", elem);
		Set(filler, "grid", new GameObject("grid").AddComponent<UIGrid>());
		Set(filler, "elemsGameObject", new System.Collections.Generic.List<GameObject>());
		Set(filler, "staffMatch", new[] { new StaffElem { type = Utils.Staff.StaffType.PersonalCoach, title = "Coach", bonusDesc = "CoachBonus" } });
		UILabelLocalized label = new GameObject("label").AddComponent<UILabelLocalized>();
		filler.AddStaffElem(Utils.Staff.StaffType.PersonalCoach, filler.IncreaseLevel, label, label, label);

		filler[0].GetComponent<UIStaffElem>().OnStaffPressed(filler[0]);
		Assert.Equal(5, player.Data.Staff.personalCoachLevel);
		filler.UpdateAllElem(label, label, new StaffPrice(), label, 5, 41);
		Assert.True(filler[0].collider.enabled);
	}

	// A group of two fades (UIColorsAnimation's tween list) played forward for a while and then forced backwards turns
	// both round where they stand: neither jumps back to its start.
	[Fact]
	public void AnimationGroupForcedBackwardsTurnsEveryTweenRoundInPlace()
	{
		Host.Reset();
		GameObject group = new GameObject("group");
		group.SetActive(false);
		UIAnimations.UIColorsAnimation animation = group.AddComponent<UIAnimations.UIColorsAnimation>();
		UISprite[] sprites = new UISprite[2];
		TweenAlpha[] fades = new TweenAlpha[2];
		for (int i = 0; i < 2; i++)
		{
			sprites[i] = new GameObject("fade" + i).AddComponent<UISprite>();
			fades[i] = sprites[i].gameObject.AddComponent<TweenAlpha>();
			fades[i].from = 0f;
		}
		animation.tweenOnceAnimations = fades;
		animation.frameOnceAnimations = new UIAnimations.UIAnimationFrame[0];
		group.SetActive(true);
		for (int i = 0; i < 10; i++)
			Host.Frame();
		float alpha = sprites[0].alpha;
		Assert.InRange(alpha, 0.1f, 0.9f);

		animation.ForceAnimationDirectionTo(UIAnimations.ANIMATION_DIRECTION.BACKWARDS);
		animation.PlayAnimation();
		Assert.Equal(alpha, sprites[1].alpha, 3);
		Host.Frame();
		Assert.True(sprites[0].alpha < alpha);
		Assert.Equal(sprites[0].alpha, sprites[1].alpha, 3);
	}

	// The experience bar animated from half to a full bar (a target fraction of one) ends drawn full: its shader value
	// is the table's last entry, 1 - (1 + 0.3) * 0.7.
	[Fact]
	public void ExperienceBarAnimatedToFullEndsFull()
	{
		Host.Reset();
		GameObject bar = new GameObject("bar");
		bar.AddComponent<UIPanel>();
		UITexture texture = new GameObject("texture").AddComponent<UITexture>();
		texture.transform.parent = bar.transform;
		texture.material = new Material((Shader)null);
		UIAnimations.UIExpAnimation exp = bar.AddComponent<UIAnimations.UIExpAnimation>();
		Set(exp, "textureExp", texture);
		exp.InitializeUIExp();

		exp.SetValuesForAnimation(0.5f, 1f);
		exp.Play();
		Assert.True(Host.RunUntil(() => !exp.enabled, 200));
		Assert.Equal(0.09f, texture.material.GetFloat("_ExpValue"), 3);
	}
}
