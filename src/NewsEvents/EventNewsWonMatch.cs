/*
 * Defines a newspaper event shown in the game menu after a match won with a team of the given
 * type. One constructor adds no performance requirement. The other stores a performance value and
 * sets performanceCheck, so SetRequirements passes that value to requirements.PlayerPerformance.
 * The page text is picked at random from the given keys, and the only choice disables random
 * events.
 */
using UnityEngine;
using LifeEvents;
using FootballManagement;

namespace NewsEvents
{
	public class EventNewsWonMatch : SoccerLifeEvent
	{
		private const LifeEventStyle eventStyle = LifeEventStyle.Newspaper;
		private const SoccerEventType eventType = SoccerEventType.Default;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		private TeamType selectedType = TeamType.National;
		private string title;
		private string[] text;
		private float performance;
		/// <summary>
		/// This stays false with the constructor that takes no performance value, so performance is
		/// then never read.
		/// </summary>
		private bool performanceCheck;
		
		public EventNewsWonMatch(string eventId, string eventTitle, TeamType teamType, params string[] eventText) : base(eventId, eventStyle, eventType, eventChoice)
		{
			selectedType = teamType;
			title = eventTitle;
			text = eventText;
			performanceCheck = false;
		}
		
		public EventNewsWonMatch(string eventId, string eventTitle, float eventPerformance, TeamType teamType, params string[] eventText) : base(eventId, eventStyle, eventType, eventChoice)
		{
			selectedType = teamType;
			title = eventTitle;
			text = eventText;
			performance = eventPerformance;
			performanceCheck = true;
		}
		protected override void SetCustomization(ref EventCustomization customization)
		{
			// Random.Range(int, int) excludes its maximum, so the index ranges over 0..Length-1.
			// For example, three keys give 0, 1 or 2.
			customization.SetPage(title, text[Random.Range(0, text.Length)]);
		}
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetTeamRequirements(selectedType, ref requirements);
			requirements.WonLastMatchWithInvolvedTeam = true;
			if(performanceCheck==true)
				requirements.PlayerPerformance = performance;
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
