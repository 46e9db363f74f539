/*
 * Prepares the return to the game menu. It releases match-time resource groups, shirts, balls and
 * skin meshes; loads the menu group and atlas; exits any scheduled challenge or enhanced training;
 * picks the tips page; reschedules competitions; and configures the loader. The Loading scene is
 * only loaded in OnEnteredState, after all of this has run.
 */
using System.Collections.Generic;
using ABM;
using FootballManagement;
using GameLogic;
using Loader;
using LifeEvents;
using UnityEngine;
using RL;
using Utils;

namespace FSMStates
{
	public sealed class FSMStateLoadingGameMenu : FSMState
	{
		private FSMStateLoadingGameMenu() : base("loading_game_menu")
		{
		}
		
		public static FSMState Create()
		{
			return new FSMStateLoadingGameMenu();
		}

		public override void OnEnteringState()
		{
			PlayerManager.Instance.SetCombined(true);

			MatchResourcesManager.Instance.FlushGroup("GameHud");
			MatchResourcesManager.Instance.FlushGroup("MatchHud");
			MatchResourcesManager.Instance.FlushGroup("Challenge");
			MatchResourcesManager.Instance.FlushGroup("Train");

			PlayerManager.Instance.Shirt.FlushTeamShirt();
			PlayerManager.Instance.Shirt.FlushOpponentShirt();
            BallLoaderAssistant.Instance.FlushLoadedBalls();
			PlayerManager.Instance.Skin.FlushSkinMeshes();
			MatchResourcesManager.Instance.LoadGroup("Menu");

			// Defaults to game_menu_init. The storyline check may change it to the status page,
			// and the online check runs last, so the multiplayer page wins over both.
			string tipsPage = "game_menu_init";

			if(ScheduledChallengeTraining.Instance.IsScheduled)
			{
				ScheduledChallengeTraining.Instance.Exit();
			}
            if(ScheduledEnhancedTraining.Instance.IsScheduled)
            {
                ScheduledEnhancedTraining.Instance.Exit();
            }
			// The storyline check runs only when UpdateData returns true. It asks whether
			// storyline_tutorial_intro has been reached with the value 3.
			if(AscentElemConfigurator.Instance.UpdateData())
			{
				Dictionary<string, int> events = new Dictionary<string, int>();
				events.Add("storyline_tutorial_intro", 3);
				bool eventIsTriggered = LifeEvents.LifeEventsCheck.CheckStorylineProgressAt(events);
                if(eventIsTriggered)
				{
					tipsPage = "status_menu_init";
				}
			}

            if(GameModes.ZenmeLorGameModeLauncher.Instance.RunningGameModeGroup == GameModes.GameModeGroup.Online)
            {
                tipsPage = "multiplayer_game_menu_init";
            }

			UIController.Menu.LoadTextureAtlas("Menu");
			UIController.Menu.UnLoadTextureAtlas("Game");

			Scheduler.Instance.ScheduleCompetitionsAndMatches();
            // A free daily timer at zero or below means the day's challenge has expired, so a
            // new one is generated.
            if(GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.FREEDAILY).CurrentTime <= 0)
            {
                Challenge.ClearGenerateNew();
            }

			Loading.SetBehaviour(TipsBehaviour.BehaviourID, GetHashCode(), "Menu", "MainBG", tipsPage);

            // BackupAndSave is handed to the loader to run once the loading UI becomes visible.
            Loading.SetOnUILoadingVisibleAction(BackupAndSave);

            InMobiWrapper.Instance.LoadInterstitial();
		}

        public override void OnEnteredState()
		{
			Application.LoadLevel("Loading");
		}

        private void BackupAndSave()
        {
            // Backs up when a backup has already started, or on every fourth completed match in
            // the session. For example, 8 % 4 == 0 selects the backup, and 6 falls through to
            // SaveAll. A count of 0 also selects the backup.
            if(LoadingSavingCheck.GetInstance().BACKUP_STATUS == LoadingSavingCheck.Status.eSTARTED
                || MatchPlayer.GetInstance().NumMainPlayerCompletedMatchesInGameSession % 4 == 0)
            {
                Loading.Lock();
                SaveManager.AsynchBackup();
            }
            else
            {
                SaveManager.SaveAll();
            }
        }
        
        private void HandleOnAscentValueChange(int ascentLevel)
        {
            
        }

		public override void OnLeavingState()
		{
		}
	}

}
