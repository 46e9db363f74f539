/*
 * Defines the first step of the street tutorial, which a contract signing starts. The constructor
 * subscribes to main-player changes, and Init then subscribes to the current main player's
 * contract updates. A signed or auto-signed contract with a club whose initial league is level 1
 * begins the event. Its Ok choice sets the street storyline to 0, locks four navigation contents
 * and opens the personal-trainer shop page. That page and that progress value are what
 * StoryStreetStep2_0 requires.
 */
using UnityEngine;
using GameLogic;
using UIMenu;
using FootballManagement;
using TeamType = FootballManagement.TeamType;

namespace LifeEvents
{
	public class StoryStreetStep1_0 : SoccerLifeEvent
	{
		public const string eventId = "EventStreetContractGet";
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		private const SoccerEventType eventType = SoccerEventType.Default;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
	
		public StoryStreetStep1_0() : base(eventId, eventStyle, eventType, eventChoice)
		{
			ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
		}
		
		private void HandleOnMainPlayerChange()
		{
			// This subscribes HandleOnContractUpdate on the new main player.
			Init();
		}
		
		protected override void Init()
		{
			ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += HandleOnContractUpdate;
		}
		
		private void HandleOnContractUpdate(PlayerData.ContractChangeType changeType, PlayerContract contract)
		{
			if (changeType == PlayerData.ContractChangeType.Signed || changeType == PlayerData.ContractChangeType.NewAutoSigned)
			{
				// Contractor casts the contractor to Team; another contractor type throws here.
				Team team = contract.Contractor;
				if (team.Data.Type == TeamType.Club && team.InitialLeague.Level == 1)
				{
					LifeEventsManager.Instance.BeginEvent(this);
				}
			}
		}
		
		public override void Dispose()
		{
			// This unsubscribes only from whichever player is MainPlayer at the time Dispose runs.
			ManagementDataManager.GetInstance().OnMainPlayerChange -= HandleOnMainPlayerChange;
			ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate -= HandleOnContractUpdate;
		}
	
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetStreetBaseRequirements(ref requirements);
			// The street storyline key is also checked by the enabling requirements.
			// StoryStreetStep2_0 later sets it to 100.
			requirements.CheckStorylineProgressBefore("storyline_tutorial_street", 100); 
			requirements.CheckValidTimestamp("mainmenu_timestamp");
			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
		}
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.CheckStorylineProgressBefore("storyline_tutorial_street", 100);
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("StoryTutorial_title", "StoryStreetStep1_0_page_1");
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.InvalidateTimestamp("mainmenu_timestamp");
			choiceInfo.OpenShopPage = "PageStaffPersonalTrainerContent";
			choiceInfo.LockContent("StatBarBackButtonMenuContent");
			choiceInfo.LockContent("StatBarShopButtonMenuContent");
			choiceInfo.LockContent("NavBarContentShop");
			choiceInfo.LockContent("StatBarContent");
			// Progress 0 is the exact value that StoryStreetStep2_0's CheckStorylineProgressAt
			// requires.
			choiceInfo.UpdateStoryline("storyline_tutorial_street", 0);
		}
	}
}
