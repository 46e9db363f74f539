/*
 * Builds the main player's appearance and the menu resources, then hands over to the Loading scene
 * with the preloading behaviour. With no main player, or one whose data isn't initialized, it
 * falls back to defaults: default shirt and shoes, the name PLAYER with number 10, and hair
 * style_02. The texture atlas download and the three prize-manager loads each call Loading.Lock,
 * and each is matched by an Unlock in its completion callback. Skin and hair callbacks apply the
 * saved look once their assets arrive.
 */
using ABM;
using FootballManagement;
using GameLogic;
using Loader;
using LifeEvents;
using RL;
using LoadRequest = RL.LoadRequest;
using UnityEngine;
using System;

namespace FSMStates
{
	public sealed class FSMStateLoadingMainMenu : FSMState
	{
		/// <summary>
		/// Set at the start of OnEnteringState and read later by OnHairLoaded and OnSkinLoaded, so
		/// those callbacks see the value from the latest entry.
		/// </summary>
		private bool defaultSavegame = false;

		private FSMStateLoadingMainMenu() : base("loading_main_menu")
		{
            
		}
		
		public static FSMState Create()
		{
			return new FSMStateLoadingMainMenu();
		}

		public override void OnEnteringState()
		{
			defaultSavegame = ManagementDataManager.GetInstance().MainPlayer == null ||
					  		  !ManagementDataManager.GetInstance().MainPlayer.Data.IsInitialized;

			MatchInPlayManagementData activeMatch = null;


			// Competitions are scheduled and the active match is read only for a real save;
			// otherwise activeMatch stays null.
			if(!defaultSavegame)
			{
				Scheduler.Instance.ScheduleCompetitionsAndMatches();
				activeMatch = MatchPlayer.GetInstance().ActiveMatchInPlay;
			}

            LoadingFromAssetBundle();
			PlayerManager.Instance.Skin.PreloadSkins(OnSkinLoaded);
            PlayerManager.Instance.Hair.PreloadHair(OnHairLoaded);
            PlayerManager.Instance.Shirt.Preload(OnShirtLoaded);

			PlayerManager.Instance.Look.Init();
            BallLoaderAssistant.Instance.Init();
			if(defaultSavegame)
			{
				PlayerManager.Instance.Shirt.SetPlayerDefaultShirt();
				PlayerManager.Instance.Shoes.SetPlayerDefaultShoes();
			}
			else
			{
				// Each case below runs only while team is still null, so the first case that finds
				// a team wins, ending with the tutorial team loaded by id.
				Team team = null;
				Team clubTeam = ManagementDataManager.GetInstance().MainPlayer.Club;
				Team nationalTeam = ManagementDataManager.GetInstance().MainPlayer.NationalTeam;
				
				// Case 1. Activated match
				if(activeMatch != null)
				{
					team = activeMatch.TeamPlayerPlaysIn(ManagementDataManager.GetInstance().MainPlayer).Team;
				}
				
				// Case 2. Club exists
				if(team == null)
				{
					if(ManagementDataManager.GetInstance().MainPlayer.Club != null)
					{
						team = ManagementDataManager.GetInstance().MainPlayer.Club;
					}
				}
				
				// Case 3. National Team exists
				if(team == null)
				{
					if(ManagementDataManager.GetInstance().MainPlayer.NationalTeam != null)
					{
						team = ManagementDataManager.GetInstance().MainPlayer.NationalTeam;
					}
				}
				
				// Case 4. Get any team from screen (coach the career)
				if(team == null)
				{
					if(ManagementDataManager.GetInstance().MainPlayer.Teams.Count > 0)
					{
						team = ManagementDataManager.GetInstance().MainPlayer.Teams[0];
					}
					else
					{
						// I have no teams.. I take the first tutorial team	
						team = ManagementDataManager.GetInstance().GetTeamById(StaticConf.Management.Team.TutorialPlayerTeamId, TeamNotFoundReaction.LoadTeamsAsset);
					}
				}

                // With both a club and a national team, a chosen team equal to the club, compared
                // by CompleteId, gets the national shirt; any other chosen team gets the club
                // shirt. The unconditional call after this block then sets the shirt for team.
                if((nationalTeam != null) && (clubTeam != null))
                {
                    //national team has the priority 
                    if(team.Data.CompleteId.Equals(clubTeam.Data.CompleteId))
                    {
                        PlayerManager.Instance.Shirt.SetPlayerShirt(nationalTeam, ShirtController.SetShirtOpt.None);
                    }
                    else if(clubTeam != null)
                    {
                        PlayerManager.Instance.Shirt.SetPlayerShirt(clubTeam, ShirtController.SetShirtOpt.None);
                    }
                }
                else if(clubTeam != null)
                {
                    PlayerManager.Instance.Shirt.SetPlayerShirt(clubTeam, ShirtController.SetShirtOpt.None);
                }

				PlayerManager.Instance.Shirt.SetPlayerShirt(team, ShirtController.SetShirtOpt.None);
			}

			// Null for a default save. Shoes come from the equipped FootballShoes consumable when
			// there is one; otherwise the default shoes are used.
			PlayerConsumable? equippdeCleat = defaultSavegame ? (PlayerConsumable?)null : ManagementDataManager.GetInstance().MainPlayer.Data.GetEquippedConsumable(ConsumableType.FootballShoes);
			
			if(!defaultSavegame && equippdeCleat.HasValue)
			{
				ConsumableData cd = ManagementDataManager.GetInstance().GetConsumableById(equippdeCleat.Value.id);
				PlayerManager.Instance.Shoes.SetPlayerShoes(cd);
			}
			else
			{
				PlayerManager.Instance.Shoes.SetPlayerDefaultShoes();
			}

			if(!defaultSavegame)
			{
				// The shirt shows the saved surname and shirt number.
				PlayerManager.Instance.ShirtName.SetShirtName(ManagementDataManager.GetInstance().MainPlayer.Data.Surname, ManagementDataManager.GetInstance().MainPlayer.Data.ShirtNum);
			}
			else
			{
				PlayerManager.Instance.ShirtName.SetShirtName("PLAYER", "10");
			}

			if(!defaultSavegame)
			{
				PlayerLookData look = ManagementDataManager.GetInstance().MainPlayer.Data.Look;
				PlayerManager.Instance.Look.SetImmediateEyes(look.eyesType);
				PlayerManager.Instance.Look.SetImmediateNose(look.noseType);
				PlayerManager.Instance.Look.SetImmediateJaw(look.jawType);
				PlayerManager.Instance.Look.SetImmediateBody(look.muscles);
			}

			if(!defaultSavegame)
			{
				PlayerManager.Instance.Height.SetPlayerHeight(ManagementDataManager.GetInstance().MainPlayer.Data.Look.height);
			}

            // Each prize-manager load takes a Lock that its completion callback releases with
            // Unlock after calling Init on the loaded object.
            LoadChallengePrizeManager();
			LoadTrainingPrizeManager();
            LoadSlotPrizeManager();

            DiscountManager.GetInstance().Initialize();
            TicketQuest.TicketQuestEventManager.GetInstance().Initialize();

			UIController.Menu.Initialize();

			Loading.SetBehaviour(PreloadingBehaviour.BehaviourID, GetHashCode(), "Menu", "splash-1", string.Empty);

			Application.LoadLevel("Loading");
		}

        private void OnAnimationsLoaded()
        {

        }

        /// <summary>
        /// Called when hair assets are preloaded. A saved player gets their stored hair style, and
        /// a default save gets style_02.
        /// </summary>
        private void OnHairLoaded()
        {
            if(!defaultSavegame)
            {
                PlayerManager.Instance.Hair.SetPlayerHair(ManagementDataManager.GetInstance().MainPlayer.Data.Look.hairStyle);
            }
            else
            {
                PlayerManager.Instance.Hair.SetPlayerHair("style_02");
            }
        }

        /// <summary>
        /// Sets no skin for a default save; only a saved player's skin colour is applied.
        /// </summary>
        private void OnSkinLoaded()
        {
            if(!defaultSavegame)
            {
                PlayerManager.Instance.Skin.SetPlayerSkin(ManagementDataManager.GetInstance().MainPlayer.Data.Look.skinColor);
            }
        }

        private void OnShirtLoaded() 
        {

        }
		
		public override void OnLeavingState()
		{}
        /************************************************************************************************/

        private void LoadingFromAssetBundle()
        {
            // The handler is subscribed and Loading locked before Download. When Download reports
            // AssetBundleAlreadyCached, OnDownloadCompleted is called directly, so the lock is
            // released in that case too.
            ABM.AssetBundlesManager.Instance.OnDownloadComplete += OnDownloadCompleted;
            Loading.Lock();
            ABM.DownloadRequest request = ABM.AssetBundlesUtils.BuildDownloadRequest(ABM.AssetBundlesIds.TextureAtlas);
            AssetBundlesManager.ABMError abmError = ABM.AssetBundlesManager.Instance.Download(request);
			if(abmError == AssetBundlesManager.ABMError.AssetBundleAlreadyCached)
			{
				OnDownloadCompleted(AssetBundlesIds.TextureAtlas) ;
			}
        }

        private void OnDownloadCompleted(int abID)
        {
            // Unsubscribes itself so later downloads don't run it again, then releases the lock
            // taken in LoadingFromAssetBundle. abID isn't read.
            ABM.AssetBundlesManager.Instance.OnDownloadComplete -= OnDownloadCompleted;
            Loading.Unlock();
			
        }

        private void LoadChallengePrizeManager()
        {
            LoadRequest request = ResourceLoaderUtils.BuildResourceRequest("ChallengePrizes/ChallengePrizesManager", OnLoadChallengePrizeManagerCompleted);
			ResourceLoader.Instance.Load(request,0);    
			Loading.Lock();
        }

        /// <summary>
        /// Casts the loaded object to ChallengePrizesManager and initialises it before the timer
        /// check and the Unlock.
        /// </summary>
        private void OnLoadChallengePrizeManagerCompleted(UnityEngine.Object resource)
        {
			((ChallengePrizesManager)resource).Init();
			// If the free daily timer (id 2) still has time left, its countdown, which generates
			// the next challenge, is restarted.
			if(GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.FREEDAILY).CurrentTime > 0)
            {
                GameTimerHUB.Instance.StartTimer(GameTimerComponentsInfo.ComponentsID.FREEDAILY);
            }
			Loading.Unlock();   
        }

        private void LoadTrainingPrizeManager()
        {
            LoadRequest request = ResourceLoaderUtils.BuildResourceRequest("TrainingPrizes/TrainingPrizesManager", OnLoadTrainingPrizeManagerCompleted);
			ResourceLoader.Instance.Load(request,0);    
			Loading.Lock();
        }

        private void OnLoadTrainingPrizeManagerCompleted(UnityEngine.Object resource)
        {
			((TrainingPrizesManager)resource).Init();
			Loading.Unlock();   
        }

    	private void LoadSlotPrizeManager()
        {
            LoadRequest request = ResourceLoaderUtils.BuildResourceRequest("SlotPrizes/SlotMachinePrizeManager", OnLoadSlotPrizeManagerCompleted);
			ResourceLoader.Instance.Load(request,0);    
			Loading.Lock();
        }

        private void OnLoadSlotPrizeManagerCompleted(UnityEngine.Object resource)
        {
			((SlotMachinePrizeManager)resource).Init();
			Loading.Unlock();   
        }
	}

}
