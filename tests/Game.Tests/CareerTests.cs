using FootballManagement;
using UIMenu;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// New game and the career menus, opened in the menu scene as the game opens them.
public class CareerTests
{
	// The new game page, opened as the new_game_menu state opens it, starts a career; the name and surname typed
	// in it, after the last step's Next, are the career's main player's, who signs with the tutorial team.
	[Fact]
	public void NewGamePageCreatesTheCareersMainPlayer()
	{
		MenusTests.Reset();
		PageNewGameContent prefab = MenusTests.Page<PageNewGameContent>(StaticConf.Game.MenuSubsistem.subsistemNewGame);
		GameObject[] steps = new GameObject[4];
		for (int i = 0; i < steps.Length; i++)
			(steps[i] = new GameObject("step" + i)).transform.parent = prefab.transform;
		MenusTests.Set(prefab, "stepToSetPlayer", steps);
		UIPopupGrid nations = MenusTests.Widget<UIPopupGrid>(prefab, "nationSelectedField");
		MenusTests.Set(nations, "selected", new GameObject("ITA"));
		UIOptionSelector skins = MenusTests.Widget<UIOptionSelector>(prefab, "skinSelector");
		MenusTests.Set(skins, "dragPanel", MenusTests.Add<UIScrollView>(skins, "dragPanel"));
		UIGrid grid = MenusTests.Add<UIGrid>(skins, "grid");
		MenusTests.Set(skins, "grid", grid);
		MenusTests.Add<UISprite>(grid, "Skin_01");
		foreach (string slider in new[] { "hairsSlider", "eyesSlider", "nosesSlider", "mouthsSlider", "heightSlider", "weightSlider" })
			MenusTests.Widget<UISlider>(prefab, slider).numberOfSteps = 5;
		// The footballers that the page dresses, in the pool as the first scene's TagBag fills it.
		Schema.TagBag tags = new GameObject("TagBag").AddComponent<Schema.TagBag>();
		foreach (string tag in new[] { "Player", "Teammate", "Opponent", "GoalkeeperTeammate", "Goalkeeper" })
			tags.tags.Add(new Schema.TagDefinitions(tag) { Amount = 1, Obj = (GameObject)Prefabs.Provide("Players/" + tag, typeof(GameObject)), Group = "players" });
		MatchResourcesManager.Instance.SetTagBag(tags);
		MatchResourcesManager.Instance.LoadGroup("players");

		MenusTests.LoadMenuScene();
		UIController.Menu.ShowContentsAndHideAll("PageNewGameContent".GetHashCode());
		Host.Frame();
		PageNewGameContent page = UIController.Menu.GetMenuContent<PageNewGameContent>("PageNewGameContent".GetHashCode());
		UIInput.current = new GameObject("input").AddComponent<UIInput>();
		UIInput.current.value = "Mario";
		page.setName();
		UIInput.current.value = "Rossi";
		page.setLastName();
		for (int i = 0; i < steps.Length; i++)
			page.OnNextButtonPressed();

		PlayerData player = ManagementDataManager.GetInstance().MainPlayer.Data;
		Assert.Equal("Mario", player.Name);
		Assert.Equal("Rossi", player.Surname);
		Assert.Equal(FootballManagement.TeamType.Tutorial, ManagementDataManager.GetInstance().MainPlayer.Club.Data.Type);
	}
}
