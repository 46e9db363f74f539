/*
 * Prepares a local single-player match when the base game mode reports entry into the loading-game
 * state. OnLoadingGame flushes the training and menu resource groups, stops the menu player
 * animation, builds a stadium configuration from the active match in play, and loads the stadium
 * and ball. It then sets appearance for teammates before opponents, loads the HUD groups, enables
 * life-event extractors, and aligns timestamps. Finally it swaps the menu texture atlas for the
 * game one and configures the loading screen. The setup sequence is "Match", and match data is
 * converted from the active match in play.
 */
using System;
using UnityEngine;
using FootballManagement;
using TeamType = FootballManagement.TeamType;
using MatchDataConverter;
using LifeEvents;
using UIMenu;

namespace GameModes {
  public class SingleplayerMatchGameMode : ZenmeLorBaseGameMode {
    /// <summary>
    /// Lets a subclass register under its own mode and group while reusing the same loading state
    /// ids as the public constructor.
    /// </summary>
    protected SingleplayerMatchGameMode(GameMode gameMode, GameModeGroup group) : base(gameMode, group, "loading_game_mode", "loading_game_menu") { }
    public SingleplayerMatchGameMode() : base(GameMode.SingleplayerMatch, GameModeGroup.Local, "loading_game_mode", "loading_game_menu") { }

    protected override void OnLoadingGame() {
      //Flush referees when entering in loading, 
      MatchResourcesManager.Instance.FlushGroup("Train");
      MatchResourcesManager.Instance.FlushGroup("Menu");
      GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager).StopAnimation();

      StadiumConfiguration stadiumConfiguration = StadiumConfigurator.GenerateStadiumConfiguration(MatchPlayer.GetInstance().ActiveMatchInPlay.match);

      // Stadium loading
      StadiumLoaderAssistant.Instance.Load(stadiumConfiguration, true);

      // The favelas stadium always gets the dirt ball; any other stadium gets a random ball type.
      BallLoaderAssistant.Instance.Load(stadiumConfiguration.StadiumId == "Stadio_favelas" ? "Ball_Diff_dirt" : StaticConf.Ball.BallType.RandomType);

      // Character loading
      PlayerManager.Instance.Height.SetTeammatesHeight();
      PlayerManager.Instance.Hair.SetTeammatesHair();
      PlayerManager.Instance.Shirt.SetTeamShirt();
      PlayerManager.Instance.Skin.SetTeammatesSkin();
      // Opponent shirts depend on which team the main player is not in, so this lookup has to come
      // before the opponent setup.
      Team teamPlayerNotPlaysIn = MatchPlayer.GetInstance().ActiveMatchInPlay.match.TeamPlayerNotPlaysIn(ManagementDataManager.GetInstance().MainPlayer);

      PlayerManager.Instance.Height.SetOpponentsHeight();
      PlayerManager.Instance.Hair.SetOpponentsHair();
      PlayerManager.Instance.Shirt.SetOpponentShirt(teamPlayerNotPlaysIn);
      PlayerManager.Instance.Skin.SetOpponentsSkin();

      //Set goalkeepers shirt on gamemode because are the only opponents team dependent (with gameplay)
      PlayerManager.Instance.Shirt.SetGoalkeepersShirt();

      MatchResourcesManager.Instance.LoadGroup("GameHud");
      MatchResourcesManager.Instance.LoadGroup("MatchHud");

      LifeEventsManager.Instance.EnableExtractor(StaticConf.LifeEvents.ExtractorId.Mandatory);
      LifeEventsManager.Instance.EnableExtractorByTag(65536);

      LifeEventModifiers.AlignTimestamps("match_timestamp",
                                         "random_event_timestamp",
                                         "contract_timestamp",
                                         "sponsor_timestamp",
                                         "convocation_timestamp");

      // The home team's type picks which extra timestamp is aligned: club matches use the club
      // key, and all others use the national key.
      if (MatchPlayer.GetInstance().ActiveMatchInPlay.match.HomeTeam.Data.Type == TeamType.Club ) {
          LifeEventModifiers.AlignTimestamps("club_match_timestamp");
      } else {   
          LifeEventModifiers.AlignTimestamps("national_match_timestamp");
      }

      // Start hud loading
      LifeEventsManager.Instance.RestoreExaustedPages();
      // The game atlas is loaded before the menu atlas is unloaded.
      UIController.Menu.LoadTextureAtlas("Game");
      UIController.Menu.UnLoadTextureAtlas("Menu");
      
      Loading.SetBehaviour(Loader.TipsBehaviour.BehaviourID, GetHashCode(), "Game", stadiumConfiguration.StadiumId, "match_start", new int[]{ "NavBarContentSharedBg".GetHashCode() });
    }

    protected override void OnLoadingMenu() { }

    // Menu Setup funcition functions
    protected override string OnGetSetupSequence() {
      return "Match";
    }

    protected override void OnCreateMatchData(ref FootballMatchData matchData) {
      MatchInPlayManagementData matchInPlay = GetActiveMatchInPlay();
      // The converter's result replaces matchData entirely, and the match type is assigned
      // afterwards so the regular-match value is what remains.
      matchData = DbToSimConverter.ConvertManagementData(matchInPlay);
      matchData.matchType = FootballMatchType.RegularMatch;
    }

    /// <summary>
    /// Virtual so a derived mode can supply a different match while keeping the conversion in
    /// OnCreateMatchData.
    /// </summary>
    protected virtual MatchInPlayManagementData GetActiveMatchInPlay() {
      return MatchPlayer.GetInstance().ActiveMatchInPlay;
    }
  }
}
