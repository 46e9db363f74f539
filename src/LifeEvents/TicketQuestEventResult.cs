/*
 * Story event on the end-of-day recap page that reports and pays out the current ticket quest.
 * Availability adds TicketQuestEventManager's generated flag to the base checks. The page shows
 * the manager's title and its success-or-failure text. Confirming calls AddReward, which grants
 * tickets on success and clears the quest.
 */
using UnityEngine;
using FootballManagement;

namespace LifeEvents
{
	public class TicketQuestEventResult : SoccerLifeEvent
	{
		/// <summary>
		/// Public, unlike the other constants, so code outside the class can refer to this event
		/// id.
		/// </summary>
		public const string eventId = "EventTicketQuestResult";
		
		private const LifeEventStyle eventStyle = LifeEventStyle.TicketQuest;
		
		private const SoccerEventType eventType = SoccerEventType.Default;
		
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public TicketQuestEventResult()
			: base(eventId, eventStyle, eventType, eventChoice)
		{

		}


		protected override void SetCustomization(ref EventCustomization customization)
		{
			TicketQuest.TicketQuestEventManager em = TicketQuest.TicketQuestEventManager.GetInstance();
			string title = em.GetCurrentQuestTitle();
			string desc = em.GetCurrentQuestDescriptionEnd();
			
			// Uses a five-argument SetPage overload, with the quest title passed last.
			customization.SetPage("character_agent", desc, "character_agent",string.Empty,title);
		}
		
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.ContentId = "PageEndDayRecapGameContent".GetHashCode();
		}
		
		public override bool IsAvailable()
		{
			// && short-circuits, so the manager is only queried when the base checks pass. Its
			// flag is the result of the last CanGenerateTicketQuest call, not a fresh check.
			return( base.IsAvailable() && 
				TicketQuest.TicketQuestEventManager.GetInstance().HasGenerateTicketQuest() );
		}

		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			TicketQuest.TicketQuestEventManager em = TicketQuest.TicketQuestEventManager.GetInstance();
			// Must run while a quest is current. AddReward both pays out and resets the quest and
			// giver name.
			em.AddReward();
		}
	}
}
