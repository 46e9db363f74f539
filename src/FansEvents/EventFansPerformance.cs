/*
 * Offers the player a challenge from the fans after a played match, asking them to meet a
 * performance target. Accepting stores the involved team's id and type in the life-events cache,
 * and EventFansPerformanceConclusion later reads them to settle the outcome. Refusing applies the
 * fan relation loss at once and opens the relation status page. While the check key exists, the
 * CacheKeyNotExists requirement keeps this offer from appearing again.
 */
using UnityEngine;
using System;
using LifeEvents;
using FootballManagement;

namespace FansEvents
{
	public class EventFansPerformance : SoccerLifeEvent 
	{
		const LifeEventStyle eventStyle = LifeEventStyle.Default;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Double;

		float reqPerformance;
		float relLoss;
		string[] pagesText;
		/// <summary>
		/// Club or National decides which team-specific played-match check SetRequirements adds,
		/// besides being passed to SetTeamRequirements.
		/// </summary>
		TeamType selectedType = TeamType.Club;

		public EventFansPerformance(string eventId, float requiredPerformance, float instantRelationLoss, TeamType teamType, params string[] randomPages) : base(eventId, eventStyle, eventType, eventChoice) 
		{	
			this.Init(eventId, requiredPerformance, instantRelationLoss, teamType, randomPages);
		}

		private void Init(string eventId, float requiredPerformance, float instantRelationLoss, TeamType teamType, params string[] pages)
		{
			this.reqPerformance = requiredPerformance;
			this.relLoss = instantRelationLoss;
			this.pagesText = pages;
			this.selectedType = teamType;
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			// Unity's integer Random.Range excludes its upper bound, so with three pages the index
			// is 0, 1 or 2. randomPages needs at least one entry.
			customization.SetPage("eventFanPerformanceTitle", 
				pagesText[UnityEngine.Random.Range(0, pagesText.Length)], 
				"icon_fans");

			customization.SetChoice(Choices.Yes, "eventChoiceAccept");
			customization.SetChoice(Choices.No, "eventChoiceRefuse");
		}

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
			LifeEventsUtils.SetTeamRequirements(this.selectedType, ref requirements);
			
			requirements.PlayerPerformance = this.reqPerformance;
			requirements.CacheKeyNotExists = "fans_performance_check";
			
			// Only Club and National add a team-specific played-match check. Any other TeamType
			// relies on the general CheckPlayedMatch alone.
			if(this.selectedType == TeamType.Club) 
			{
				requirements.CheckPlayedClubMatch();
			}
			else if(this.selectedType == TeamType.National) 
			{
				requirements.CheckPlayedNationalMatch();
			}

			requirements.CheckPlayedMatch();
			requirements.CheckRandomEventsAvailables();
		}		

		protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// The first key holds the team id that the conclusion event applies its relation
			// change to. The second holds the team type that its IsAvailable reads back.
			choiceInfo.CreateCacheKey("fans_performance_check", this.requirements.InvolvedTeam.Data.CompleteId);
			choiceInfo.CreateCacheKey("fans_performance_check_team_type", this.requirements.InvolvedTeam.Data.Type);
			
			choiceInfo.DisableAfterMatchEvents();
			choiceInfo.DisableRandomEvents();
		}

		protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo) 
		{
			UIMenu.PageStatusMenuContent statusMenu = UIController.Menu.GetMenuContent<UIMenu.PageStatusMenuContent>("PageStatusMenuContent".GetHashCode());
			statusMenu.SetContentGridToShow("PageRelationContent");		

			choiceInfo.OpenMenuPage = "PageStatusMenuContent";
			choiceInfo.AffectedTeamId = this.requirements.InvolvedTeam.Data.CompleteId;
			choiceInfo.FanRel = this.relLoss;

			choiceInfo.DisableAfterMatchEvents();
			choiceInfo.DisableRandomEvents();
		}
		
	}
}
