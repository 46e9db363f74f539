/*
 * Shows a newspaper page when MatchManStatus holds for a match played with the involved team, once
 * the game_menu_init state is reached. The title is fixed per instance and the body is picked at
 * random from the given texts. OK only switches off further random events.
 */
using UnityEngine;
using System;
using LifeEvents;
using FootballManagement;

namespace NewsEvents
{
	public class EventMatchMan : SoccerLifeEvent 
	{
		const LifeEventStyle eventStyle = LifeEventStyle.Newspaper;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

		string title;
		string[] text;		
		TeamType selectedType = TeamType.Club;

		public EventMatchMan(string eventId, string eventTitle, TeamType teamType, string[] eventText) : base(eventId, eventStyle, eventType, eventChoice) 
		{	
			this.selectedType = teamType;
			this.title = eventTitle;
			this.text = eventText;
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			// Random.Range with int bounds excludes the upper one, so every entry of text can be
			// drawn, and an empty array is not allowed.
			customization.SetPage(this.title, 
			                      text[UnityEngine.Random.Range(0, text.Length)]);
		}

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetTeamRequirements(this.selectedType, ref requirements);
			
			requirements.MatchManStatus = true;
			requirements.LastMatchPlayedWithInvolvedTeam = true;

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
