/*
 * Indicator-and-story tutorial with the doctor character. It is shown on the match selector page
 * once the player is injured and a played match has been checked, and only while local pref
 * "tutorial_injuried" is absent. The page text includes the main player's injury level.
 */
using FootballManagement;

namespace LifeEvents
{
	public class EventTutorialInjuried : EventWithIndicator
	{
		private const string eventId = "EventTutorialInjuried";
		
		private const LifeEventStyle eventStyle = LifeEventStyle.IndicatorAndStory;
		
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public EventTutorialInjuried()
			: base(eventId, eventStyle, eventType, eventChoice)
		{

		}


		protected override void SetCustomization(ref EventCustomization customization)
		{
			FootballManagement.Player player = ManagementDataManager.GetInstance().MainPlayer;
			// Localized page text, fetched here so its placeholder can be filled before SetPage.
			string pageText = LanguageLabelManager.Instance().GetText("eventTutorialInjuriedPage");
			string injuryDesc;
			// injuryLevel is turned into text with ToString on its own type, so the page shows
			// that raw representation.
			FootballManagement.PlayerStats stats= player.Data.Stats; injuryDesc=(stats.injuryLevel.ToString());
			
			// Replaces every "<injury>" occurrence. Text without the placeholder passes through
			// unchanged.
			pageText = pageText.Replace("<injury>",injuryDesc);
			
			// Passes the already localized and substituted text, where the other tutorials pass a
			// label key for the page.
			customization.SetPage("eventTutorialInjuriedTitle", pageText, "character_doctor");
		}
		
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_injuried";
			requirements.ContentId = "PageMatchSelectorContent".GetHashCode();
			requirements.PlayerInjuried = true;
			
			// Called after the fields are set, on the same requirements instance.
			requirements.CheckPlayedMatch();
		}
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_injuried";
		}
		

		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.CreateLocalPref = "tutorial_injuried";
		}

	}
}
