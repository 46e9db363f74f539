/*
 * Warns the player through the personal coach character, on the match selector page after a played
 * match, when energy is below 51. The text depends on how low the energy is, and OK switches off
 * the after-match events.
 */
using System;
using FootballManagement;

namespace LifeEvents
{
	public class EventLowEnergy : SoccerLifeEvent 
	{
		public const string eventId = "EventLowEnergyRelation";
	
		const LifeEventStyle eventStyle = LifeEventStyle.CharacterWithChoose;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

		public EventLowEnergy() : base(EventLowEnergy.eventId, eventStyle, eventType, eventChoice) 
		{		
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			string personalcoachPage = string.Empty;
			string personalcoachRoleText = string.Empty;
			
			float playerEnergy = LifeEventsUtils.GetPlayerEnergy();
			float identificationEnergy = 25.0f;
			
			// Below 25 the unconvocable text is used, otherwise the reserve text. Energy 20 picks
			// unconvocable and 30 picks reserve. Energy 30 still qualifies because IsAvailable
			// only needs it below 51.
			if(playerEnergy < identificationEnergy) 
			{
				personalcoachPage = LanguageLabelManager.Instance().GetText("LowEnergyUnconvocability");
				personalcoachRoleText = LanguageLabelManager.Instance().GetText("eventUnconvocableTitle");
			}
			else 
			{
				personalcoachPage = LanguageLabelManager.Instance().GetText("LowEnergyReserve");
				personalcoachRoleText = LanguageLabelManager.Instance().GetText("reserve");
			}

			customization.SetPage("character_personalcoach",
				personalcoachPage,
				"character_personalcoach", string.Empty, personalcoachRoleText);
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.ContentId = "PageMatchSelectorContent".GetHashCode();
			requirements.CheckPlayedMatch();
		}

		public override bool IsAvailable()
		{
			return base.IsAvailable() && this.LowEnergy();
		}
		
		private bool LowEnergy()
		{
			float playerEnergy = LifeEventsUtils.GetPlayerEnergy();
			float maxEnergy = 51;
			
			// The comparison is strict: energy of exactly 51 makes the event unavailable, while
			// 50.9 does not.
			return playerEnergy < maxEnergy;
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.DisableAfterMatchEvents();
		}
	}
}
