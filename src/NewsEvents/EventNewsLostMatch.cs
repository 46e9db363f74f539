/*
 * Defines a newspaper event shown in the game menu after a lost match with a team of the given
 * type. The short constructor only reports the loss. The longer constructor also sets a player
 * performance requirement and, on Ok, applies a fan-relation change to the team involved in that
 * match.
 */
using UnityEngine;
using LifeEvents;
using FootballManagement;

namespace NewsEvents
{
	public class EventNewsLostMatch : SoccerLifeEvent
	{
		private const LifeEventStyle eventStyle = LifeEventStyle.Newspaper;
		private const SoccerEventType eventType = SoccerEventType.Default;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
	
		/// <summary>
		/// Both constructors overwrite this initializer.
		/// </summary>
		private TeamType selectedType = TeamType.National;
		private string title;
		private string[] text;
		/// <summary>
		/// performance is read only when performanceCheck is true, and relation only when
		/// relationModify is true.
		/// </summary>
		private float performance;
		private float relation;
		private bool performanceCheck;
		private bool relationModify;
		
		public EventNewsLostMatch(string eventId, string eventTitle, TeamType teamType, params string[] eventText) : base(eventId, eventStyle, eventType, eventChoice)
		{
			selectedType = teamType;
			title = eventTitle;
			text = eventText;
			performanceCheck = false;
			relationModify = false;
		}
		
		public EventNewsLostMatch(string eventId, string eventTitle, float eventPerformance, float eventRelation, TeamType teamType, params string[] eventText) : base(eventId, eventStyle, eventType, eventChoice)
		{
			selectedType = teamType;
			title = eventTitle;
			text = eventText;
			performance = eventPerformance;
			relation = eventRelation;
			performanceCheck = true;
			relationModify = true;
		}
		protected override void SetCustomization(ref EventCustomization customization)
		{
			// Random.Range with int arguments excludes the upper bound, so the index falls in
			// 0..Length-1. With no text keys it returns 0, and text[0] throws.
			customization.SetPage(title, text[Random.Range(0, text.Length)]);
		}
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetTeamRequirements(selectedType, ref requirements);
			requirements.LostLastMatchWithInvolvedTeam = true;
			if(performanceCheck==true)
				requirements.PlayerPerformance = performance;
			requirements.CheckFsmState("game_menu_init");
			requirements.CheckPlayedMatch();
			requirements.CheckRandomEventsAvailables();
		}
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			if (relationModify==true)
			{
				// The team comes from the inherited requirements member, the one matched by
				// LostLastMatchWithInvolvedTeam.
				choiceInfo.AffectedTeamId = requirements.InvolvedTeam.Data.CompleteId;
				choiceInfo.FanRel = relation;
			}
			choiceInfo.DisableRandomEvents();
		}
	}
}
