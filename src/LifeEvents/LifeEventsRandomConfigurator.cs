/*
 * Registers the random life events: three groups of coach meetings per team type, coach training
 * for club and national, lifestyle level events in three level bands, and lifestyle item events
 * that name a shop menu. Local arrays and amounts are reassigned between groups, and each
 * constructor call receives the values they hold at that moment. Every registration passes 0 as
 * the second argument.
 */
namespace LifeEvents
{
    using FootballManagement;
    using System;
    using UnityEngine;
    using Random = UnityEngine.Random;

    public class LifeEventsRandomConfigurator : LifeEventsConfigurator
    {
        protected override void Configure()
        {
            string[] randomPages;
            float energyGain;
            float energyLoss;
            float relationGain;

            // Positive meetings pass 0 second, relationGain (10) third and energyGain (7) fourth.
            // The national one uses 12.5 instead of 10 in the third position.
            randomPages = new string[] { "coachMeetingPage1", "coachMeetingPage1d", "coachMeetingPage1e" };
            energyGain = 7f;
            energyLoss = -2.5f;
            relationGain = 10f;
            RegisterEvent(new EventCoachMeeting("PositiveCoachMeeting1",  0f, relationGain, energyGain, TeamType.Street,     randomPages), 0);
            RegisterEvent(new EventCoachMeeting("PositiveCoachMeeting2",  0f, relationGain, energyGain, TeamType.Club,   randomPages), 0);
            RegisterEvent(new EventCoachMeeting("PositiveCoachMeeting3",  0f, 12.5f, energyGain, TeamType.National, randomPages), 0);

            // Negative meetings share one page and pass -15 and energyLoss (-2.5) in the third and
            // fourth positions for every team type.
            randomPages = new string[] { "coachMeetingPage1b" };
            RegisterEvent(new EventCoachMeeting("NegativeCoachMeeting1",  0f, -15f, energyLoss, TeamType.Street,     randomPages), 0);
            RegisterEvent(new EventCoachMeeting("NegativeCoachMeeting2",  0f, -15f, energyLoss, TeamType.Club,   randomPages), 0);
            RegisterEvent(new EventCoachMeeting("NegativeCoachMeeting3",  0f, -15f, energyLoss, TeamType.National, randomPages), 0);

            randomPages = new string[] { "coachMeetingPage1c" };
            // This group passes 10 and 20 before its fourth argument. That fourth argument is
            // relationGain, which holds 10, not the 7 of energyGain used by the first group.
            RegisterEvent(new EventCoachMeeting("PositiveMeeting4", 10f, 20f, relationGain, TeamType.Street,     randomPages), 0);
            RegisterEvent(new EventCoachMeeting("PositiveMeeting5", 10f, 20f, relationGain, TeamType.Club,   randomPages), 0);
            RegisterEvent(new EventCoachMeeting("PositiveMeeting6", 10f, 20f, relationGain, TeamType.National, randomPages), 0);

            // Coach training is registered for Club and National only.
            RegisterEvent(new EventCoachTraining(TeamType.Club), 0);
            RegisterEvent(new EventCoachTraining(TeamType.National), 0);
            string[] pagesLevel0 = new string[] { "eventLifestyleLevelRank0Page1", "eventLifestyleLevelRank0Page2", "eventLifestyleLevelRank0Page3" };
            string[] pagesLevel1 = new string[] { "eventLifestyleLevelRank1Page1", "eventLifestyleLevelRank1Page2", "eventLifestyleLevelRank1Page3" };
            string[] pagesLevel2 = new string[] { "eventLifestyleLevelRank2Page1", "eventLifestyleLevelRank2Page2", "eventLifestyleLevelRank2Page3" };
            // The level bounds are 0 to 25, 26 to 50 and 51 to 75, for Street and Club. No band
            // above 75 and no National variant are registered here.
            RegisterEvent(new EventLifestyleLevel(TeamType.Street,  0,  25, pagesLevel0), 0);
            RegisterEvent(new EventLifestyleLevel(TeamType.Club,    0,  25, pagesLevel0), 0);
            RegisterEvent(new EventLifestyleLevel(TeamType.Street, 26,  50, pagesLevel1), 0);
            RegisterEvent(new EventLifestyleLevel(TeamType.Club,   26,  50, pagesLevel1), 0);
            RegisterEvent(new EventLifestyleLevel(TeamType.Street, 51,  75, pagesLevel2), 0);
            RegisterEvent(new EventLifestyleLevel(TeamType.Club,   51,  75, pagesLevel2), 0);

            string[] jetPages = new string[] { "eventLifestyleItemLevelNoJetPage1", "eventLifestyleItemLevelNoJetPage2" };
            string[] boatPages = new string[] { "eventLifestyleItemLevelNoBoatPage1", "eventLifestyleItemLevelNoBoatPage2" };
            string[] carPages = new string[] { "eventLifestyleItemLevelNoCarPage1", "eventLifestyleItemLevelNoCarPage2" };
            string[] housePages = new string[] { "eventLifestyleItemLevelNoHousePage1", "eventLifestyleItemLevelNoHousePage2" };
            // Jet and Boat are registered only for Club, while Car and House are registered for
            // both Club and Street. Each call ends with a shop content name string. The Street
            // calls reuse the same page array objects as the Club calls.
            RegisterEvent(new EventLifestyleItemLevel(TeamType.Club, ItemType.Jet, 0, 0, jetPages, "AirplaneShopMenuContent"), 0);
            RegisterEvent(new EventLifestyleItemLevel(TeamType.Club, ItemType.Boat, 0, 0, boatPages, "BoatShopMenuContent"), 0);
            RegisterEvent(new EventLifestyleItemLevel(TeamType.Club, ItemType.Car, 0, 0, carPages, "CarsShopMenuContent"), 0);
            RegisterEvent(new EventLifestyleItemLevel(TeamType.Club, ItemType.House, 0, 0, housePages, "HousingShopMenuContent"), 0);
            RegisterEvent(new EventLifestyleItemLevel(TeamType.Street, ItemType.Car, 0, 0, carPages, "CarsShopMenuContent"), 0);
            RegisterEvent(new EventLifestyleItemLevel(TeamType.Street, ItemType.House, 0, 0, housePages, "HousingShopMenuContent"), 0);

        }

    }

}
