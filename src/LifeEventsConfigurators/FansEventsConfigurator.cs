/*
 * Registers the fan events: a fans meeting for the club and for the national team, a performance
 * fans meeting for each, and one club fan-performance event. Each event gets its own id, numeric
 * settings and array of page text keys. The club and national variants share the same numbers and
 * differ only in team type and keys.
 */
using FootballManagement;
using FansEvents;
using LifeEvents;
using LifeEventsConfigurators;

namespace LifeEventsConfigurators
{

    public class FansEventsConfigurator : LifeEventsConfigurator
    {

        public FansEventsConfigurator()
        {
        }

        protected override void Configure()
        {
            string[] fansMeetingClubPagesKeys =
            {
                "fansMeetingClubPage1", "fansMeetingClubPage2",
                "fansMeetingClubPage3", "fansMeetingClubPage4"
            };
            string[] fansMeetingNatPagesKeys =
            {
                "fansMeetingNatPage1" , "fansMeetingNatPage2" , "fansMeetingNatPage3"
            };
            RegisterEvent(new EventFansMeeting("PositiveFansMeetingClub",-25f,15f,-15f,TeamType.Club,fansMeetingClubPagesKeys));
            RegisterEvent(new EventFansMeeting("PositiveFansMeetingNat",-25f,15f,-15f,TeamType.National,fansMeetingNatPagesKeys));

            string[] fansMeetingClubPagesKeysPerfo =
            {
                "fansMeetingPerformanceClubPage1"
            };
            string[] fansMeetingNatPagesKeysPerfo =
            {
                "fansMeetingPerformanceNatPage1"
            };
            // These two use the EventFansMeeting constructor that takes five numbers instead of
            // three.
            RegisterEvent(new EventFansMeeting("PositiveFansMeetingPerformanceClub", -25f, 15f, 0f, -75f, 8f, TeamType.Club, fansMeetingClubPagesKeysPerfo));
            RegisterEvent(new EventFansMeeting("PositiveFansMeetingPerformanceNat", -25f, 15f, 0f, -75f, 8f, TeamType.National, fansMeetingNatPagesKeysPerfo));

            string[] fansPerfoClubPagesKeys =
            {
                "fansPerformanceClubPage1", "fansPerformanceClubPage2",
                "fansPerformanceClubPage3"
            };
            RegisterEvent(new EventFansPerformance("NegativeFansMeeting1",-6f,-25f,TeamType.Club,fansPerfoClubPagesKeys));
        }
    }
}
