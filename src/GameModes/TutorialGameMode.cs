/*
 * Prepares the tutorial when the base game mode reports entry into the loading-game state. Its
 * loading mirrors the single-player match with several differences. It takes the stadium from the
 * scheduled tutorial and loads the Train resource group instead of flushing it. For opponents it
 * sets only height, hair and goalkeeper shirts, and it invalidates the match, contract, sponsor
 * and convocation timestamps rather than aligning them. Match data comes from the scheduled
 * tutorial data with the Tutorial match type, and the setup sequence is "Tutorial".
 */
using UnityEngine;
using FootballManagement;
using MatchDataConverter;
using LifeEvents;
using UIMenu;

namespace GameModes {
  public class TutorialGameMode : ZenmeLorBaseGameMode {
    public TutorialGameMode() : base(GameMode.Tutorial, GameModeGroup.Local, DEFAULT_LOADING_GAME_STATE, DEFAULT_LOADING_MENU_STATE) { }
    protected TutorialGameMode(GameMode gameMode, GameModeGroup group) : base(gameMode, group, DEFAULT_LOADING_GAME_STATE, DEFAULT_LOADING_MENU_STATE) { }

    protected override void OnLoadingGame() {
      //Flush referees when entering in loading, 
      MatchResourcesManager.Instance.FlushGroup("Menu");
      GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager).StopAnimation();

      StadiumConfiguration stadiumConfiguration = StadiumConfigurator.GenerateStadiumConfiguration(ScheduledTutorial.Instance.Tutorial);

      // Stadium loading
      StadiumLoaderAssistant.Instance.Load(stadiumConfiguration, true);

      BallLoaderAssistant.Instance.Load(stadiumConfiguration.StadiumId == "Stadio_favelas" ? "Ball_Diff_dirt" : StaticConf.Ball.BallType.RandomType);

      PlayerManager.Instance.Height.SetTeammatesHeight();
      PlayerManager.Instance.Hair.SetTeammatesHair();
      PlayerManager.Instance.Shirt.SetTeamShirt();
      PlayerManager.Instance.Skin.SetTeammatesSkin();

      PlayerManager.Instance.Height.SetOpponentsHeight();
      PlayerManager.Instance.Hair.SetOpponentsHair();
      // Opponents get no shirt or skin call here; only the goalkeepers' shirts are set after the
      // teammates.
      PlayerManager.Instance.Shirt.SetGoalkeepersShirt();

      MatchResourcesManager.Instance.LoadGroup("GameHud");
      MatchResourcesManager.Instance.LoadGroup("Train");

      LifeEventModifiers.InvalidateTimestamps("match_timestamp",
                                              "club_match_timestamp",
                                              "national_match_timestamp",
                                              "contract_timestamp",
                                              "sponsor_timestamp",
                                              "convocation_timestamp");

      // Start hud loading
      UIController.Menu.LoadTextureAtlas("Game");
      UIController.Menu.UnLoadTextureAtlas("Menu");

      // The loading screen gets a fixed splash entry where the match mode passes the stadium id,
      // and no extra hash array.
      Loading.SetBehaviour(Loader.TipsBehaviour.BehaviourID, GetHashCode(), "Game", "splash-1", "tutorial_start");
    }

    protected override void OnLoadingMenu() { }

    // Menu Setup funcition functions
    protected override string OnGetSetupSequence() {
      return "Tutorial";
    }

    protected override void OnCreateMatchData(ref FootballMatchData matchData) {
      ScheduledTutorial.ScheduledTutorialData tutorialData = GetScheduledTutorialData();
      matchData = DbToSimConverter.ConvertTutorialData(tutorialData);
      matchData.matchType = FootballMatchType.Tutorial;
    }

    /// <summary>
    /// Virtual so a derived mode can feed a different tutorial into OnCreateMatchData.
    /// </summary>
    protected virtual ScheduledTutorial.ScheduledTutorialData GetScheduledTutorialData() {
      return ScheduledTutorial.Instance.Tutorial;
    }
  }
}
