/*
 * Defines a two-choice team event that can appear after a played match once the player's relation
 * with a team of the given type meets the required level. Choosing Yes opens the status page on
 * its relation grid and adds energy and team relation. The gains go to the team found while the
 * requirements were checked. Both choices turn off after-match events and random events.
 */
using UnityEngine;
using FootballManagement;
using TeamType = FootballManagement.TeamType;
using UIMenu;

namespace LifeEvents
{
	public class EventTeamMatesLoad : SoccerLifeEvent
	{
		/// <summary>
		/// These are const because the base-constructor call cannot read instance fields.
		/// </summary>
		private const LifeEventStyle eventStyle = LifeEventStyle.Default;
		private const SoccerEventType eventType = SoccerEventType.Default;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Double;
	
		private TeamType selectedType;
		private float energyGain;
		private float relationGain;
		/// <summary>
		/// This is the relation threshold passed to requirements.TeamRelation. The constructor
		/// cannot set it.
		/// </summary>
		private float minRelation = 50;
	
		public EventTeamMatesLoad(string eventId, float energyPercent, float relationPercent, TeamType teamType) : base(eventId, eventStyle, eventType, eventChoice)
		{
			energyGain = energyPercent;
			relationGain = relationPercent;
			selectedType = teamType;
		}
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("eventTeamMatesLoanTitle", "eventTeamMatesLoanPage");
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
			LifeEventsUtils.SetTeamRequirements(selectedType, ref requirements);
			requirements.TeamRelation = minRelation;
			requirements.PlayerHaveSupercer = true;
			requirements.CheckPlayedMatch();
			requirements.CheckRandomEventsAvailables();
		}
		
		protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			UIMenu.PageStatusMenuContent page = UIController.Menu.GetMenuContent<PageStatusMenuContent>("PageStatusMenuContent".GetHashCode());
			page.SetContentGridToShow("PageRelationContent");
			
			choiceInfo.OpenMenuPage = "PageStatusMenuContent";
			// The team comes from the inherited requirements member, not from a parameter, so the
			// gains go to the team picked during the requirement checks.
			choiceInfo.AffectedTeamId = requirements.InvolvedTeam.Data.CompleteId;
			choiceInfo.Energy = energyGain;
			choiceInfo.TeamRel = relationGain;
			choiceInfo.DisableAfterMatchEvents();
			choiceInfo.DisableRandomEvents();
		}
		
		protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.DisableAfterMatchEvents();
			choiceInfo.DisableRandomEvents();
		}
	}
}
