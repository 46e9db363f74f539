/*
 * Gathers the string keys for game events, news items, tutorials and story steps as constants,
 * grouped in nested static classes by sequence, with no logic or state of its own. Most values
 * repeat the identifier exactly, so a key can be traced by searching for either spelling; where a
 * value differs from its name, the comment at that entry says how. Keys declared const are copied
 * into each call site when it is compiled, so a changed value only reaches code that is rebuilt;
 * the few static string fields are read at run time instead.
 */
using UnityEngine;

namespace LanguageKeys
{
	public static class EventKeys
	{
		/// <summary>
		/// Choice labels, kept apart from the per-event title and page keys; each value equals its
		/// identifier.
		/// </summary>
		public const string eventChoicePay = "eventChoicePay";
		public const string eventChoiceCharge = "eventChoiceCharge";
		public const string eventChoiceAccept = "eventChoiceAccept";
		public const string eventChoiceRefuse = "eventChoiceRefuse";
		public const string eventChoiceShop = "eventChoiceShop";
		public const string eventChoiceIgnore = "eventChoiceIgnore";

		/// <summary>
		/// Coach meeting text has one title and five pages whose suffixes run 1, 1b, 1c, 1d, 1e
		/// rather than 1 to 5, so code that builds these names from a number cannot reach the
		/// lettered ones.
		/// </summary>
		public const string coachMeetingTitle1 = "coachMeetingTitle1";
		public const string coachMeetingPage1 = "coachMeetingPage1";
		public const string coachMeetingPage1b = "coachMeetingPage1b";
		public const string coachMeetingPage1c = "coachMeetingPage1c";
		public const string coachMeetingPage1d = "coachMeetingPage1d";
		public const string coachMeetingPage1e = "coachMeetingPage1e";

		public const string coachTrainingTitle1 = "coachTrainingTitle1";
		public const string coachTrainingPage1 = "coachTrainingPage1";

		/// <summary>
		/// Friends meeting has one positive page and a separate negative page; only one title key
		/// is declared for the pair.
		/// </summary>
		public const string friendsMeetingTitle = "friendsMeetingTitle";
		public const string friendsMeetingPage = "friendsMeetingPage";
		public const string friendsNegativeMeetingPage = "friendsNegativeMeetingPage";

		/// <summary>
		/// Club and Nat sets run in parallel but differ in size: four club pages against three Nat
		/// pages, so an index valid for club text, e.g. 4, has no Nat counterpart.
		/// </summary>
		public const string fansMeetingClubPage1 = "fansMeetingClubPage1";
		public const string fansMeetingClubPage2 = "fansMeetingClubPage2";
		public const string fansMeetingClubPage3 = "fansMeetingClubPage3";
		public const string fansMeetingClubPage4 = "fansMeetingClubPage4";
		public const string fansMeetingNatPage1 = "fansMeetingNatPage1";
		public const string fansMeetingNatPage2 = "fansMeetingNatPage2";
		public const string fansMeetingNatPage3 = "fansMeetingNatPage3";
		/// <summary>
		/// Single-page Performance variants, one for Club and one for Nat.
		/// </summary>
		public const string fansMeetingPerformanceClubPage1 = "fansMeetingPerformanceClubPage1";
		public const string fansMeetingPerformanceNatPage1 = "fansMeetingPerformanceNatPage1";

		/// <summary>
		/// Only Club pages exist for this group, three of them, followed by one positive and one
		/// negative conclusion key.
		/// </summary>
		public const string fansPerformanceClubPage1 = "fansPerformanceClubPage1";
		public const string fansPerformanceClubPage2 = "fansPerformanceClubPage2";
		public const string fansPerformanceClubPage3 = "fansPerformanceClubPage3";
		public const string fansPerformanceConclusionPositivePage = "fansPerformanceConclusionPositivePage";
		public const string fansPerformanceConclusionNegativePage = "fansPerformanceConclusionNegativePage";

		public const string eventLostTwiceTitle = "eventLostTwiceTitle";
		public const string eventLostTwicePage = "eventLostTwicePage";

		/// <summary>
		/// Team meeting has five pages for Club and five for Nat, unlike the fan sets above, so
		/// both can be indexed with the same range 1 to 5.
		/// </summary>
		public const string teamMeetingClubPage1 = "teamMeetingClubPage1";
		public const string teamMeetingClubPage2 = "teamMeetingClubPage2";
		public const string teamMeetingClubPage3 = "teamMeetingClubPage3";
		public const string teamMeetingClubPage4 = "teamMeetingClubPage4";
		public const string teamMeetingClubPage5 = "teamMeetingClubPage5";

		public const string teamMeetingNatPage1 = "teamMeetingNatPage1";
		public const string teamMeetingNatPage2 = "teamMeetingNatPage2";
		public const string teamMeetingNatPage3 = "teamMeetingNatPage3";
		public const string teamMeetingNatPage4 = "teamMeetingNatPage4";
		public const string teamMeetingNatPage5 = "teamMeetingNatPage5";


		/// <summary>
		/// Unlike its neighbours, this identifier and its value start with a capital E.
		/// </summary>
		public const string EventTeamMatesMeetingTitle = "EventTeamMatesMeetingTitle";

		public const string eventFanPerformanceTitle = "eventFanPerformanceTitle";

		/// <summary>
		/// Page is declared before its title here, the reverse of most pairs; declaration order has
		/// no effect on the values.
		/// </summary>
		public const string teamCarDamagePage = "teamCarDamagePage";
		public const string teamCarDamagePageTitle = "teamCarDamagePageTitle";

		public const string eventTeamMatesLoanTitle = "eventTeamMatesLoanTitle";
		public const string eventTeamMatesLoanPage = "eventTeamMatesLoanPage";

		public const string eventContractTitle  = "eventContractTitle";
		public const string eventContractPage  = "eventContractPage";

		public const string eventSponsorTitle = "eventSponsorTitle";
		public const string eventSponsorPage = "eventSponsorPage";
		
		/// <summary>
		/// Tutorial outcomes for a first win, a first loss and a first match, each a title plus one
		/// page.
		/// </summary>
		public const string eventTutorialWonFirstTitle = "eventTutorialWonFirstTitle";
		public const string eventTutorialWonFirstPage = "eventTutorialWonFirstPage";

		public const string eventTutorialLostFirstTitle = "eventTutorialLostFirstTitle";
		public const string eventTutorialLostFirstPage = "eventTutorialLostFirstPage";

		public const string eventTutorialFirstMatchTitle = "eventTutorialFirstMatchTitle";
		public const string eventTutorialFirstMatchPage = "eventTutorialFirstMatchPage";

		/// <summary>
		/// End-of-league keys: a title, the generic page and a win page; eventCompetitionWin drops
		/// the EndLeague part of the name, so its value ties it to neither league nor cup.
		/// </summary>
		public const string eventEndLeagueCompetitionTitle = "eventEndLeagueCompetitionTitle";
		public const string eventEndLeagueCompetition = "eventEndLeagueCompetition";
		public const string eventEndLeagueCompetitionWin = "eventEndLeagueCompetitionWin";
		public const string eventCompetitionWin = "eventCompetitionWin";

		/// <summary>
		/// Promotion and demotion pages have no title keys of their own.
		/// </summary>
		public const string eventEndLeagueCompetitionPromotion = "eventEndLeagueCompetitionPromotion";
		public const string eventEndLeagueCompetitionDemotion = "eventEndLeagueCompetitionDemotion";

		/// <summary>
		/// The cup pair lists page before title.
		/// </summary>
		public const string eventEndCupCompetition = "eventEndCupCompetition";
		public const string eventEndCupCompetitionTitle = "eventEndCupCompetitionTitle";

        public const string eventNationalCompetitionOutOfScope = "eventNationalCompetitionOutOfScope";
        public const string eventNationalCompetitionOutOfScopeTitle = "eventNationalCompetitionOutOfScopeTitle";

		/// <summary>
		/// The title for this page is declared apart from it, after the national contract keys.
		/// </summary>
		public const string eventNationalNotConvocated = "eventNationalNotConvocated";

		/// <summary>
		/// Gaining and losing the national contract each have a title and a page.
		/// </summary>
		public const string eventNationalContractGet = "eventNationalContractGet";
		public const string eventNationalContractGetTitle = "eventNationalContractGetTitle";
		public const string eventNationalContractLost = "eventNationalContractLost";
		public const string eventNationalContractLostTitle = "eventNationalContractLostTitle";

		public const string eventNationalNotConvocatedTitle = "eventNationalNotConvocatedTitle";

		public const string eventFanMeetingTitle = "eventFanMeetingTitle";

		/// <summary>
		/// Won-match news comes in six sets of three pages, 18 keys: Club and Nat, each plain, with
		/// Score, and as a second Score group.
		/// </summary>
		public const string newsWonMatchClubPage1 = "newsWonMatchClubPage1";
		public const string newsWonMatchClubPage2 = "newsWonMatchClubPage2";
		public const string newsWonMatchClubPage3 = "newsWonMatchClubPage3";

		public const string newsWonMatchNatPage1 = "newsWonMatchNatPage1";
		public const string newsWonMatchNatPage2 = "newsWonMatchNatPage2";
		public const string newsWonMatchNatPage3 = "newsWonMatchNatPage3";

		public const string newsWonMatchScoreClubPage1 = "newsWonMatchScoreClubPage1";
		public const string newsWonMatchScoreClubPage2 = "newsWonMatchScoreClubPage2";
		public const string newsWonMatchScoreClubPage3 = "newsWonMatchScoreClubPage3";

		public const string newsWonMatchScoreNatPage1 = "newsWonMatchScoreNatPage1";
		public const string newsWonMatchScoreNatPage2 = "newsWonMatchScoreNatPage2";
		public const string newsWonMatchScoreNatPage3 = "newsWonMatchScoreNatPage3";

		/// <summary>
		/// Group2 keys put the page number after an underscore, so a name built as prefix + "Page"
		/// + n would miss them.
		/// </summary>
		public const string newsWonMatchScoreClubPageGroup2_1= "newsWonMatchScoreClubPageGroup2_1";
		public const string newsWonMatchScoreClubPageGroup2_2= "newsWonMatchScoreClubPageGroup2_2";
		public const string newsWonMatchScoreClubPageGroup2_3 = "newsWonMatchScoreClubPageGroup2_3";

		public const string newsWonMatchScoreNatPageGroup2_1 = "newsWonMatchScoreNatPageGroup2_1";
		public const string newsWonMatchScoreNatPageGroup2_2 = "newsWonMatchScoreNatPageGroup2_2";
		public const string newsWonMatchScoreNatPageGroup2_3 = "newsWonMatchScoreNatPageGroup2_3";

		/// <summary>
		/// Lost-match news has three pages per side, but its Score variant has only a first page
		/// each, so score pages cannot be picked from the same 1 to 3 range as the won-match ones.
		/// </summary>
		public const string newsLostMatchClubPage1 = "newsLostMatchClubPage1";
		public const string newsLostMatchClubPage2 = "newsLostMatchClubPage2";
		public const string newsLostMatchClubPage3 = "newsLostMatchClubPage3";

		public const string newsLostMatchNatPage1 = "newsLostMatchNatPage1";
		public const string newsLostMatchNatPage2 = "newsLostMatchNatPage2";
		public const string newsLostMatchNatPage3 = "newsLostMatchNatPage3";

		public const string newsLostMatchScoreClubPage1 = "newsLostMatchScoreClubPage1";
		public const string newsLostMatchScoreNatPage1 = "newsLostMatchScoreNatPage1";

		/// <summary>
		/// Match man and MVP news each have a single page for Club and one for Nat.
		/// </summary>
		public const string newsMatchManClubPage1 = "newsMatchManClubPage1";
		public const string newsMatchManNatPage1 = "newsMatchManNatPage1";

		public const string newsMVPWonClubPage1 = "newsMVPWonClubPage1";
		public const string newsMVPWonNatPage1 = "newsMVPWonNatPage1";
		/// <summary>
		/// Tutorial keys for menu screens; identifiers here drop the eventTutorial prefix that most
		/// values carry, and the ChampsTableLegend values lack the Tutorial part, so search by
		/// value rather than by name.
		/// </summary>
		public static class TutorialMenuUI
		{
			public const string CalendarTitle = "eventTutorialCalendarTitle";
			public const string CalendarPage = "eventTutorialCalendarPage";

			public const string LastChanceTitle = "eventTutorialLastChanceTitle";
			public const string LastChancePage = "eventTutorialLastChancePage";

			public const string ChampsTableLegendTitle = "eventChampsTableLegendTitle";
			public const string ChampsTableLegendPage = "eventChampsTableLegendPage";

			/// <summary>
			/// Declared static string rather than const, these fields are read at run time and may
			/// be reassigned, and they cannot appear as switch case labels or attribute arguments;
			/// the same holds for TrainingsBlackBoard.
			/// </summary>
			public static class Relations
			{
				public static string IntroTitle = "eventTutorialRelationsTitle";
				public static string IntroPage = "eventTutorialRelationsPage";

				/// <summary>
				/// Coach and fans variants append an underscore suffix to the intro values.
				/// </summary>
				public static string CoachTitle = "eventTutorialRelationsTitle_coach";
				public static string CoachPage = "eventTutorialRelationsPage_coach";

				public static string FansTitle = "eventTutorialRelationsTitle_fans";
				public static string FansPage = "eventTutorialRelationsPage_fans";
			}
			
			public static class TrainingsBlackBoard
			{
				public static string IntroTitle = "eventTutorialTrainingsTitle";
				public static string IntroPage = "eventTutorialTrainingsPage";

				public static string SkillsTitle = "eventTutorialTrainingsSkillsTitle";
				public static string SkillsPage = "eventTutorialTrainingsSkillsPage";

				public static string FeatsTitle = "eventTutorialTrainingsFeatsTitle";
				public static string FeatsPage = "eventTutorialTrainingsFeatsPage";
			}
			
			/// <summary>
			/// Several values differ from what the name suggests: PlayTitle and PlayPage carry no
			/// Tutorial part, LowEnergy maps to eventTutorialEnergy, and the injury keys keep the
			/// spelling Injuried in both name and value.
			/// </summary>
			public static class MatchSelector
			{
				public const string IntroTitle =  "eventTutorialPreMatchTitle";
				public const string IntroPage = "eventTutorialPreMatchPage";

				public const string TrainingTitle = "eventTutorialTrainingTitle";
				public const string TrainingPage = "eventTutorialTrainingPage";

				public const string MatchTitle = "eventTutorialMatchTitle";
				public const string MatchPage = "eventTutorialMatchPage";

				public const string DrinksTitle = "eventTutorialDrinksTitle";
				public const string DrinksPage = "eventTutorialDrinksPage";

				public const string PlayTitle = "eventPlayTitle";
				public const string PlayPage = "eventPlayPage";

				public const string FriendlyTitle = "eventTutorialFriendlyMatchTitle";
				public const string FriendlyPage = "eventTutorialFriendlyMatchPage";

				public const string SpecialEventTitle = "eventTutorialSpecialEventMatchTitle";
				public const string SpecialEventPage = "eventTutorialSpecialEventMatchPage";

				public const string WindTitle = "eventTutorialWindTitle";
				public const string WindPage = "eventTutorialWindPage";

				public const string InjuriedTitle = "eventTutorialInjuriedTitle";
				public const string InjuriedPage = "eventTutorialInjuriedPage";

				public const string LowEnergyTitle = "eventTutorialEnergyTitle";
				public const string LowEnergyPage = "eventTutorialEnergyPage";
			}
		}

		/// <summary>
		/// Values use Train where identifiers say Tutorial, e.g. TutorialScoreTitle is
		/// eventTutorialTrainScoreTitle.
		/// </summary>
		public static class TutorialTraining 
		{
			public const string TutorialScoreTitle = "eventTutorialTrainScoreTitle";
			public const string TutorialScorePage = "eventTutorialTrainScorePage";

			public const string TutorialExtraKickTitle = "eventTutorialTrainExtraKickTitle";
			public const string TutorialExtraKickPage = "eventTutorialTrainExtraKickPage";
		}

		/// <summary>
		/// One title serves the whole intro sequence; page names follow StepN_M_page_K for steps 0
		/// to 4, each with sub-steps 0 and 1. Page counts vary: sub-step 1 of step 0 and of step 4
		/// have two pages, sub-step 1 of step 3 has three, the rest one, plus single Begin and End
		/// pages.
		/// </summary>
		public static class TutorialIntro
		{
			public const string TutorialIntroEvent_title = "TutorialIntroEvent_title";

			public const string TutorialIntroEventStep0_0_page_1 = "TutorialIntroEventStep0_0_page_1";

			public const string TutorialIntroEventStep0_1_page_1 = "TutorialIntroEventStep0_1_page_1";
			public const string TutorialIntroEventStep0_1_page_2 = "TutorialIntroEventStep0_1_page_2";

			public const string TutorialIntroEventStep1_0_page_1 = "TutorialIntroEventStep1_0_page_1";

			public const string TutorialIntroEventStep1_1_page_1 = "TutorialIntroEventStep1_1_page_1";

			public const string TutorialIntroEventStep2_0_page_1 = "TutorialIntroEventStep2_0_page_1";

			public const string TutorialIntroEventStep2_1_page_1 = "TutorialIntroEventStep2_1_page_1";

			public const string TutorialIntroEventStep3_0_page_1 = "TutorialIntroEventStep3_0_page_1";

			public const string TutorialIntroEventStep3_1_page_1 = "TutorialIntroEventStep3_1_page_1";
			public const string TutorialIntroEventStep3_1_page_2 = "TutorialIntroEventStep3_1_page_2";
			public const string TutorialIntroEventStep3_1_page_3 = "TutorialIntroEventStep3_1_page_3";

			public const string TutorialIntroEventStep4_0_page_1 = "TutorialIntroEventStep4_0_page_1";

			public const string TutorialIntroEventStep4_1_page_1 = "TutorialIntroEventStep4_1_page_1";
			public const string TutorialIntroEventStep4_1_page_2 = "TutorialIntroEventStep4_1_page_2";

			public const string TutorialIntroEvent_Begin_page_1 = "TutorialIntroEvent_Begin_page_1";

			public const string TutorialIntroEvent_End_page_1 = "TutorialIntroEvent_End_page_1";
		}

		/// <summary>
		/// Each action has a title and one page; values share the prefix TutorialIntroEventAction
		/// but shorten some names, so DirectionArrow becomes Arrow, TapBall becomes Ball and
		/// ShootEffectTap becomes EffectTap.
		/// </summary>
		public static class TutorialIntroAction
		{
			public const string DirectionArrow_title = "TutorialIntroEventActionArrow_title";
			public const string DirectionArrow_page_1 = "TutorialIntroEventActionArrow_page_1";

			public const string TapBall_title = "TutorialIntroEventActionBall_title";
			public const string TapBall_page_1 = "TutorialIntroEventActionBall_page_1";

			public const string Pass_title = "TutorialIntroEventActionPass_title";
			public const string Pass_page_1 = "TutorialIntroEventActionPass_page_1";

			public const string LongPass_title = "TutorialIntroEventActionLongPass_title";
			public const string LongPass_page_1 = "TutorialIntroEventActionLongPass_page_1";

			public const string ShootEffectTap_title = "TutorialIntroEventActionEffectTap_title";
			public const string ShootEffectTap_page_1 = "TutorialIntroEventActionEffectTap_page_1";

			public const string Tackle_title = "TutorialIntroEventActionTackle_title";
			public const string Tackle_page_1 = "TutorialIntroEventActionTackle_page_1";
		}
		

		/// <summary>
		/// Story intro steps 1 to 3 under one title; only step 1 has a second page.
		/// </summary>
		public static class StoryIntro
		{
			public const string StoryIntro_title = "StoryIntro_title";
			public const string StoryIntroStep1_0_page_1 = "StoryIntroStep1_0_page_1";
			public const string StoryIntroStep1_0_page_2 = "StoryIntroStep1_0_page_2";
			public const string StoryIntroStep2_0_page_1 = "StoryIntroStep2_0_page_1";
			public const string StoryIntroStep3_0_page_1 = "StoryIntroStep3_0_page_1";
		}
		
		public static class StoryStreet
		{
			/// <summary>
			/// The value says StoryTutorial_title, not StoryStreet_title, so it breaks the pattern
			/// of the step keys below.
			/// </summary>
			public const string StoryStreet_title = "StoryTutorial_title";
			public const string StoryStreetStep1_0_page_1 = "StoryStreetStep1_0_page_1";
			public const string StoryStreetStep2_0_page_1 = "StoryStreetStep2_0_page_1";
			public const string StoryStreetStep3_0_page_1 = "StoryStreetStep3_0_page_1";
			public const string StoryStreetStep4_0_page_1 = "StoryStreetStep4_0_page_1";
		}
		
		public static class StoryGeneric
		{
			public const string StoryWelcome_title = "StoryWelcome_title";
			public const string StoryWelcome_page_1 = "StoryWelcome_page_1";
		}
		
		/// <summary>
		/// Values abbreviate the group to Comm, e.g. PauseTitle is eventTutorialCommPauseTitle.
		/// </summary>
		public static class TutorialCommentaryUI
		{
			public const string IntroTitle = "eventTutorialCommTitle";
			public const string IntroPage = "eventTutorialCommPage";
			
			public const string EnergyBarTitle = "eventTutorialCommEnergyBarTitle";
			public const string EnergyBarPage = "eventTutorialCommEnergyBarPage";

			public const string PacingTitle = "eventTutorialCommPacingTitle";
			public const string PacingPage = "eventTutorialCommPacingPage";

			public const string PauseTitle = "eventTutorialCommPauseTitle";
			public const string PausePage = "eventTutorialCommPausePage";

			public const string SpeedTitle = "eventTutorialCommSpeedTitle";
			public const string SpeedPage = "eventTutorialCommSpeedPage";

			public const string PlayTitle = "eventTutorialCommPlayTitle";
			public const string PlayPage = "eventTutorialCommPlayPage";

			public const string EnergyDrinkTitle = "eventTutorialCommEnergyDrinkTitle";
			public const string EnergyDrinkPage = "eventTutorialCommEnergyDrinkPage";

			public const string MedikitTitle = "eventTutorialCommMedikitTitle";
			public const string MedikitPage = "eventTutorialCommMedikitPage";
			
		}

		/// <summary>
		/// Lifestyle level text: one title and ranks 0 to 2 with three pages each, nine page keys
		/// in all; a rank above 2 has no key.
		/// </summary>
		public const string eventLifestyleLevelTitle = "eventLifestyleLevelTitle";
		public const string eventLifestyleLevelRank0Page1 = "eventLifestyleLevelRank0Page1";
		public const string eventLifestyleLevelRank0Page2 = "eventLifestyleLevelRank0Page2";
		public const string eventLifestyleLevelRank0Page3 = "eventLifestyleLevelRank0Page3";
		public const string eventLifestyleLevelRank1Page1 = "eventLifestyleLevelRank1Page1";
		public const string eventLifestyleLevelRank1Page2 = "eventLifestyleLevelRank1Page2";
		public const string eventLifestyleLevelRank1Page3 = "eventLifestyleLevelRank1Page3";
		public const string eventLifestyleLevelRank2Page1 = "eventLifestyleLevelRank2Page1";
		public const string eventLifestyleLevelRank2Page2 = "eventLifestyleLevelRank2Page2";
		public const string eventLifestyleLevelRank2Page3 = "eventLifestyleLevelRank2Page3";

		/// <summary>
		/// Item level text: one title and two pages for each of four items, car, jet, boat and
		/// house.
		/// </summary>
		public const string eventLifestyleItemLevelTitle = "eventLifestyleItemLevelTitle";
		public const string eventLifestyleItemLevelNoCarPage1 = "eventLifestyleItemLevelNoCarPage1";
		public const string eventLifestyleItemLevelNoCarPage2 = "eventLifestyleItemLevelNoCarPage2";
		public const string eventLifestyleItemLevelNoJetPage1 = "eventLifestyleItemLevelNoJetPage1";
		public const string eventLifestyleItemLevelNoJetPage2 = "eventLifestyleItemLevelNoJetPage2";
		public const string eventLifestyleItemLevelNoBoatPage1 = "eventLifestyleItemLevelNoBoatPage1";
		public const string eventLifestyleItemLevelNoBoatPage2 = "eventLifestyleItemLevelNoBoatPage2";
		public const string eventLifestyleItemLevelNoHousePage1 = "eventLifestyleItemLevelNoHousePage1";
		public const string eventLifestyleItemLevelNoHousePage2 = "eventLifestyleItemLevelNoHousePage2";

		/// <summary>
		/// Low coach relation text pairs reserve and unconvocable pages with Yes and No choices;
		/// the reserve title's value is just reserve, unlike its identifier.
		/// </summary>
		public const string lowCoachRelationEventReserve = "lowCoachRelationEventReserve";
		public const string lowCoachRelationEventUnconvocable = "lowCoachRelationEventUnconvocable";
        public const string eventReserveTitle = "reserve";
        public const string eventUnconvocableTitle = "eventUnconvocableTitle";
		public const string lowCoachRelationEventYes = "lowCoachRelationEventYes";
		public const string lowCoachRelationEventNo = "lowCoachRelationEventNo";

		public const string injuriedEvent = "injuriedEvent";

		/// <summary>
		/// Values start with a capital L although the identifiers do not.
		/// </summary>
		public const string lowEnergyReserve = "LowEnergyReserve";
		public const string lowEnergyUnconvocability = "LowEnergyUnconvocability";

		public const string discountEvent = "discountEvent";
		public const string discountEventDesc = "discountEventDesc";

        /// <summary>
        /// Both daily keys differ from their identifiers: the values are dailyEvent and
        /// dailyEventDesc, with no Free part.
        /// </summary>
        public const string eventDailyFreeTitle = "dailyEvent";
		public const string eventDailyFreeDesc = "dailyEventDesc";

	}
}
