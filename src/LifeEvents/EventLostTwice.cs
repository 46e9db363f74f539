/*
 * Shows a newspaper page once the selected team has lost twice, after a played match. Dismissing
 * it only switches off further random events.
 */
using UnityEngine;
using System;
using FootballManagement;

namespace LifeEvents
{
	public class EventLostTwice : SoccerLifeEvent 
	{
		const string eventId = "EventLostTwice";

		const LifeEventStyle eventStyle = LifeEventStyle.Newspaper;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
	
		TeamType selectedType = TeamType.Club;

		public EventLostTwice(TeamType teamType) : base(eventId, eventStyle, eventType, eventChoice) 
		{	
			this.selectedType = teamType;
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("eventLostTwiceTitle", "eventLostTwicePage");
		}

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetTeamRequirements(this.selectedType, ref requirements);
			requirements.TeamLostTwice = true;
			
			// Limits the event to the game_menu_init FSM state rather than to a menu content id.
			requirements.CheckFsmState("game_menu_init");
			requirements.CheckPlayedMatch();
			requirements.CheckRandomEventsAvailables();
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo) 
		{
			choiceInfo.DisableRandomEvents();
		}
	}
}
