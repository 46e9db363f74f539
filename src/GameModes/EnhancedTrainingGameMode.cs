/*
 * Enhanced training mode. It loads its stadium from scheduled enhanced training data, sets up team
 * and goalkeeper shirts and a random ball, and converts the scheduled training into Training-type
 * match data. Its protected constructor and virtual data getter let subclasses change the mode,
 * the group and where the training data comes from.
 */
using UnityEngine;
using FootballManagement;

namespace GameModes
{
    public class EnhancedTrainingGameMode : ZenmeLorBaseGameMode
	{
        /// <summary>
        /// Lets subclasses choose the mode and group, for example the online training modes.
        /// </summary>
        protected EnhancedTrainingGameMode(GameMode gameMode, GameModeGroup group)
            : base(gameMode, group, "loading_game_mode", "loading_game_menu")
		{
		}
        public EnhancedTrainingGameMode()
            : this(GameMode.EnhancedTraining, GameModeGroup.Local)
        {
        }
		
		protected override void OnLoadingGame()
		{
			// Reads CurrentEnhancedData directly rather than GetScheduledTrainingData, so a
			// subclass override of that getter does not change the stadium.
			StadiumConfiguration stadiumConfiguration = StadiumConfigurator.GenerateStadiumConfiguration(ScheduledEnhancedTraining.Instance.CurrentEnhancedData);
			
			StadiumLoaderAssistant.Instance.Load(stadiumConfiguration,true);
			
			MatchResourcesManager.Instance.LoadGroup("GameHud");
			MatchResourcesManager.Instance.LoadGroup("Train");
			
			GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager).StopAnimation();
			MatchResourcesManager.Instance.FlushGroup("Menu");
			
			PlayerManager.Instance.Height.SetTeammatesHeight();
			PlayerManager.Instance.Hair.SetTeammatesHair();
			
			PlayerManager.Instance.Shirt.SetTeamShirt();
			
			// Goalkeeper shirts are also set here, and the challenge mode does not do this.
			PlayerManager.Instance.Shirt.SetGoalkeepersShirt();

			BallLoaderAssistant.Instance.Load(StaticConf.Ball.BallType.RandomType);
			
			LifeEvents.LifeEventModifiers.InvalidateTimestamps("match_timestamp", "club_match_timestamp", "national_match_timestamp", "contract_timestamp", "sponsor_timestamp", "convocation_timestamp");
			
			UIController.Menu.LoadTextureAtlas("Game");
			UIController.Menu.UnLoadTextureAtlas("Menu");
			
			Loading.SetBehaviour(Loader.TipsBehaviour.BehaviourID,this.GetHashCode(),"Game",stadiumConfiguration.StadiumId, "train_start", new int[]{"NavBarContentSharedBg".GetHashCode()});
        }
	
		protected override void OnLoadingMenu()
		{
			
		}
		
		protected override string OnGetSetupSequence()
		{
			return "Train";
		}

        /// <summary>
        /// Takes its data through the virtual getter, so a subclass can do setup work, such as
        /// scheduling, before the conversion.
        /// </summary>
        protected override void OnCreateMatchData(ref MatchDataConverter.FootballMatchData matchData)
        {
            ScheduledTraining.ScheduledTrainingData scheduledTrainingData = GetScheduledTrainingData();
            matchData = MatchDataConverter.DbToSimConverter.ConvertTrainingData(scheduledTrainingData);
            matchData.matchType = MatchDataConverter.FootballMatchType.Training;
        }

        /// <summary>
        /// By default returns the enhanced training singleton's current data.
        /// </summary>
        protected virtual ScheduledTraining.ScheduledTrainingData GetScheduledTrainingData()
        {
            return ScheduledEnhancedTraining.Instance.CurrentData;            
        }
    }
}
