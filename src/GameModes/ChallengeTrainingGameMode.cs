/*
 * Local challenge training mode. It loads the stadium, resource groups, team appearance and ball
 * from the currently scheduled challenge, switches the UI atlases from menu to game, and builds
 * Challenge-type match data from the scheduled challenge training.
 */
using UnityEngine;
using FootballManagement;

namespace GameModes
{
    public class ChallengeTrainingGameMode : ZenmeLorBaseGameMode
	{
		public ChallengeTrainingGameMode():base(GameMode.ChallengeTraining,GameModeGroup.Local,"loading_game_mode","loading_game_menu")
		{
		}
		
		protected override void OnLoadingGame()
		{
			// This stadium configuration's StadiumId later chooses the ball and is passed to the
			// loading screen.
			StadiumConfiguration stadiumConfiguration = StadiumConfigurator.GenerateStadiumConfiguration(ScheduledChallengeTraining.Instance.CurrentChallengeData);
			
			StadiumLoaderAssistant.Instance.Load(stadiumConfiguration,true);
			
			MatchResourcesManager.Instance.LoadGroup("GameHud");
            
            // Basket challenges load the "Challenge" resource group, and every other challenge
            // type loads "Train".
            if (ScheduledChallengeTraining.Instance.CurrentChallengeData.challengeType == Utils.ChallengeType.BASKETCHALLENGE)
            {
                MatchResourcesManager.Instance.LoadGroup("Challenge");
            }
            else
            {
                MatchResourcesManager.Instance.LoadGroup("Train");
            }

			
			GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager).StopAnimation();
			MatchResourcesManager.Instance.FlushGroup("Menu");
			
			PlayerManager.Instance.Height.SetTeammatesHeight();
			PlayerManager.Instance.Hair.SetTeammatesHair();
			
			PlayerManager.Instance.Shirt.SetTeamShirt();
			
			// Exact, case-sensitive id match: only "Stadio_favelas" gets the dirt ball, and every
			// other stadium gets a random ball type.
			if(stadiumConfiguration.StadiumId == "Stadio_favelas")
			{
				BallLoaderAssistant.Instance.Load("Ball_Diff_dirt");
			}
			else
			{
				BallLoaderAssistant.Instance.Load(StaticConf.Ball.BallType.RandomType);
			}
            
			LifeEvents.LifeEventModifiers.InvalidateTimestamps("match_timestamp", "club_match_timestamp", "national_match_timestamp", "contract_timestamp", "sponsor_timestamp", "convocation_timestamp");
            
			UIController.Menu.LoadTextureAtlas("Game");
			UIController.Menu.UnLoadTextureAtlas("Menu");
			
			// Registers the tips loading behaviour keyed by this instance's hash code, passing the
			// stadium id and the hash of the "NavBarContentSharedBg" name.
			Loading.SetBehaviour(Loader.TipsBehaviour.BehaviourID,this.GetHashCode(),"Game",stadiumConfiguration.StadiumId, "challengeTraining_start", new int[]{"NavBarContentSharedBg".GetHashCode()});
		}
	
		protected override void OnLoadingMenu()
		{
			
		}

        protected override string OnGetSetupSequence()
        {
			return "ChallengeTraining";
		}

        /// <summary>
        /// Stadium loading reads CurrentChallengeData, but the match data is converted from
        /// CurrentData. matchType is set after conversion, so Challenge replaces whatever the
        /// converter assigned.
        /// </summary>
        protected override void OnCreateMatchData(ref MatchDataConverter.FootballMatchData matchData)
        {
            ScheduledTraining.ScheduledTrainingData trainingData = ScheduledChallengeTraining.Instance.CurrentData;
            matchData = MatchDataConverter.DbToSimConverter.ConvertTrainingData(trainingData);
            matchData.matchType = MatchDataConverter.FootballMatchType.Challenge;
        }
    }
}
