/*
 * Defines a newspaper event shown in game_menu_init after the last match was won and played with
 * the involved team of the given type, with MatchManStatus required. It shows one of the given
 * text keys at random, and its only choice disables random events.
 */
using UnityEngine;
using LifeEvents;
using FootballManagement;

namespace NewsEvents
{
	public class EventNewsMVPWonMatch : SoccerLifeEvent
	{
		private const LifeEventStyle eventStyle = LifeEventStyle.Newspaper;
		private const SoccerEventType eventType = SoccerEventType.Default;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
	
		/// <summary>
		/// The constructor always overwrites this default.
		/// </summary>
		private TeamType selectedType = TeamType.Club;
		private string title;
		private string[] text;
	
		public EventNewsMVPWonMatch(string eventId, string eventTitle, TeamType teamType, params string[] eventText) : base(eventId, eventStyle, eventType, eventChoice)
		{
			selectedType = teamType;
			title = eventTitle;
			text = eventText;
		}
		protected override void SetCustomization(ref EventCustomization customization)
		{
			// This picks one text key per showing. An empty eventText array makes text[0] throw.
			customization.SetPage(title, text[Random.Range(0, text.Length)]);
		}
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetTeamRequirements(selectedType, ref requirements);
			requirements.WonLastMatch = true;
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
