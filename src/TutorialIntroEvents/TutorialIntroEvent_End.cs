/*
 * Closes the intro tutorial at the tutorial_end FSM state with one story page spoken by
 * character_boy. SetRequirements needs storyline_tutorial_intro progress at 1 and available
 * post-match events. The enabling check needs progress before 3. Accepting moves the storyline to
 * 2 and disables the post-match events. ApplyChoice then replaces the main player's first contract
 * with a first contract at the configured starting team before passing the choice to the base
 * class.
 */
using FootballManagement;
using static StaticConf.Management;

namespace TutorialIntroEvents
{
	public class TutorialIntroEvent_End : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEvent_End";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Story;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEvent_End()
			: base("TutorialIntroEvent_End", LifeEvents.LifeEventStyle.Story, LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEvent_End_page_1", "character_boy");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.CheckFsmState("tutorial_end");
			requirements.CheckStorylineProgressAt("storyline_tutorial_intro", 1);
			requirements.CheckPostMatchEventsAvailables();
		}

		protected override void SetEnablingRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.CheckStorylineProgressBefore("storyline_tutorial_intro", 3);
		}

		protected override void SetOk(ref LifeEvents.EventCustomization customization, ref LifeEvents.LifeEventChoiceInfo choiceInfo)
		{
			// Moving the storyline to 2 means the progress-at-1 checks in this class and in
			// TutorialIntroEvent_Begin no longer match.
			choiceInfo.UpdateStoryline("storyline_tutorial_intro", 2);
			choiceInfo.DisablePostMatchEvents();
		}

		public override void ApplyChoice(LifeEvents.LifeEventChoice choice)
		{
			// The main player must hold at least one contract; with none, indexing Contracts[0]
			// fails before any change is made.
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.RemoveContract(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Contracts[0]);
			// StaticConf.Management.Team.FavelasStartingTeam supplies the team id, and
			// LoadTeamsAsset is passed as the reaction for when that id is not found.
			FootballManagement.Team teamById = FootballManagement.ManagementDataManager.GetInstance().GetTeamById(StaticConf.Management.Team.FavelasStartingTeam, TeamNotFoundReaction.LoadTeamsAsset);
			FootballManagement.MainPlayerGeneration.MainPlayerFirstContract(teamById);
			// The base ApplyChoice runs last, after the contract swap has completed.
			base.ApplyChoice(choice);
		}
	}
}
