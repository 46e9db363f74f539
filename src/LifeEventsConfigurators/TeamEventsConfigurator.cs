/*
 * Registers team-mate events: four meetings split across club and national in two page groups,
 * plus a car damage event for club only. Each meeting receives, in order, relGainAggregator,
 * relLossAggregator, relLossPerformer and relGainPerformerMax, then the SpecificTeamMacroType and
 * the pages. Values go in as assigned, so relGainAggregator carries -25 and relLossAggregator
 * carries 25. The locals are reassigned before each call.
 */
namespace LifeEventsConfigurators
{
    using FootballManagement;
    using LifeEvents;
    using TeamEvents;
    
    public class TeamEventsConfigurator : LifeEventsConfigurator
    {
        protected override void Configure()
        {
            string[] pagesText;
            float relGainAggregator; 
            float relLossAggregator;
            float relLossPerformer;
            float relGainPerformerMax;

            // The first group uses two pages and passes -50 as relGainPerformerMax.
            pagesText = new string[] { "teamMeetingClubPage1", "teamMeetingClubPage2" };
            relGainAggregator      = -25f;
            relLossAggregator      =  25f;
            relLossPerformer       = -25f;
            relGainPerformerMax    = -50f; //  POSSIBLE VALUES (25,-50)
            RegisterEvent(new EventTeamMatesMeeting("PositiveTeamMeetingClub1", relGainAggregator
                                                                              , relLossAggregator
                                                                              , relLossPerformer
                                                                              , relGainPerformerMax
                                                                              , SpecificTeamMacroType.Club
                                                                              , pagesText), 0);

            // The amounts match the club event; only the id, the pages and
            // SpecificTeamMacroType.National differ.
            pagesText = new string[] { "teamMeetingNatPage1", "teamMeetingNatPage2" };
            relGainAggregator      = -25f;
            relLossAggregator      =  25f;
            relLossPerformer       = -25f;
            relGainPerformerMax    = -50f; //  POSSIBLE VALUES (25,-50)
            RegisterEvent(new EventTeamMatesMeeting("PositiveTeamMeetingNat1", relGainAggregator
                                                                             , relLossAggregator
                                                                             , relLossPerformer
                                                                             , relGainPerformerMax
                                                                             , SpecificTeamMacroType.National
                                                                             , pagesText), 0);




            // The second group has three pages and differs from the first only in
            // relGainPerformerMax, which is -70 instead of -50.
            pagesText = new string[] { "teamMeetingClubPage3", "teamMeetingClubPage4", "teamMeetingClubPage5" };
            relGainAggregator      = -25f;
            relLossAggregator      =  25f;
            relLossPerformer       = -25f;
            relGainPerformerMax    = -70f; //  POSSIBLE VALUES (25,-70)
            RegisterEvent(new EventTeamMatesMeeting("PositiveTeamMeetingClub2", relGainAggregator
                                                                              , relLossAggregator
                                                                              , relLossPerformer
                                                                              , relGainPerformerMax
                                                                              , SpecificTeamMacroType.Club
                                                                              , pagesText), 0);

            pagesText = new string[] { "teamMeetingNatPage3", "teamMeetingNatPage4", "teamMeetingNatPage5" };
            relGainAggregator      = -25f;
            relLossAggregator      =  25f;
            relLossPerformer       = -25f;
            relGainPerformerMax    = -70f; //  POSSIBLE VALUES (25,-70)
            RegisterEvent(new EventTeamMatesMeeting("PositiveTeamMeetingNat2", relGainAggregator
                                                                             , relLossAggregator
                                                                             , relLossPerformer
                                                                             , relGainPerformerMax
                                                                             , SpecificTeamMacroType.National
                                                                             , pagesText), 0);

            
            // Car damage takes only two amounts: relGainAggregator is now 25 and relLossPerformer
            // stays -25. relLossAggregator and relGainPerformerMax are not passed.
            pagesText = new string[] { "teamCarDamagePage" };
            relGainAggregator   =  25f;
            relLossPerformer    = -25f;

            // Registered for SpecificTeamMacroType.Club only, with no national counterpart.
            RegisterEvent(new EventTeamMatesCarDamage("TeamCarDamage", relGainAggregator
                                                                     , relLossPerformer
                                                                     , SpecificTeamMacroType.Club
                                                                     , pagesText), 0);
        }
    }
}
