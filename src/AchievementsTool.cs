/*
 * Process-wide bridge between the game and AchievementConnector: it starts and stops the
 * connection, re-raises the connector's update and error events to its own subscribers, and links
 * every achievement tracker before raising AchievementLoadedEvent once the connector reports a
 * successful load. Control comes back here only through the callback passed to ConnectToService
 * and the two connector events subscribed in the private constructor. The lazily created instance
 * keeps those subscriptions for the life of the program. Linking also requires the connector to
 * report IsConnected at load time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class AchievementsTool
{
    /// <summary>
    /// Records that Connect asked the connector to connect; it is set as soon as ConnectToService
    /// returns, not when authentication succeeds, and only Disconnect clears it.
    /// </summary>
    private bool connected = false;

    private AchievementsTool()
    {
        // The constructor runs only through Instance, so these subscriptions are made once and
        // forward connector events even before Connect is called.
        AchievementConnector.Instance.AchievementUpdatedSucceededEvent += HandleAchievementUpdatedSucceededEvent;
        AchievementConnector.Instance.AchievementUpdatedErrorEvent += HandleAchievementUpdatedErrorEvent;
    }

    private static AchievementsTool instance = null;

    /// <summary>
    /// Gets the singleton.
    /// </summary>
    /// <value>The singleton.</value>
    public static AchievementsTool Instance
    {
        // The first access constructs the instance and its event subscriptions; later accesses
        // return the same object.
        get
        {
            // If the singleton was never initialized, initalize it now
            if (instance == null)
            {
                instance = new AchievementsTool();
            }
            return instance;
        }
    }

    public event Action<IAchievementDescriptor> AchievementUpdatedEvent;
    
    public event Action<string> AchievementUpdatedErrorEvent;

    public event Action AchievementLoadedEvent;

    /// <summary>
    /// Connects to the achievement service
    /// </summary>
    public void Connect()
    {
        // Repeated calls do nothing until Disconnect runs, so this class registers its callback
        // once per connect cycle.
        if (!connected)
        {
            AchievementConnector.Instance.ConnectToService(AchievementConnectorCallback);
            connected = true;
        }
    }

    /// <summary>
    /// Disconnects from the achievement service
    /// </summary>
	public void Disconnect()
    {
        // A no-op when not connected; afterwards Connect may request a new connection.
        if(connected)
        {
            AchievementConnector.Instance.DisconnectFromService();
            connected = false;
        }
    }

    /// <summary>
    /// Read from the connector on every access; this class keeps no copy of the list.
    /// </summary>
    public List<AchievementDescriptor> AchievementsList
    {
        get
        {
            return AchievementConnector.Instance.GetAllAchievements();
        }
    }

    void HandleAchievementUpdatedSucceededEvent(IAchievementDescriptor descriptor)
    {
        // With no subscribers the event is null and the update goes no further.
        if (AchievementUpdatedEvent != null)
        {
            AchievementUpdatedEvent(descriptor);
        }
    }

    void HandleAchievementUpdatedErrorEvent(string error)
    {
        if (AchievementUpdatedErrorEvent != null)
        {
            AchievementUpdatedErrorEvent(error);
        }
    }

    /// <summary>
    /// Linking comes before AchievementLoadedEvent so listeners find the trackers in place; both
    /// run again on every AchievementLoadSucceeded status.
    /// </summary>
    void AchievementsLoaded()
    {
        LinkAchievements();

        if (AchievementLoadedEvent != null)
        {
            AchievementLoadedEvent();
        }
    }

    void LinkAchievements() {
        // If the connector is not connected at load time nothing is linked and nothing retries,
        // yet AchievementsLoaded still raises AchievementLoadedEvent.
        if (AchievementConnector.Instance.IsConnected) {
            // Consumables
            Achievements.BuyHouse.Link();
            Achievements.BuyAccessory.Link();
            Achievements.BuyBottle.Link();
            Achievements.BuyShoes.Link();
            Achievements.BuyVehicle.Link();
            Achievements.BuyAllHouses.Link();
            Achievements.BuyAllLuxuryGoods.Link();
            Achievements.BuyAllVehicles.Link();

            // Skills
            Achievements.MaxAllSkills.Link();
            Achievements.MaxControl.Link();
            Achievements.MaxEndurance.Link();
            Achievements.MaxPower.Link();
            Achievements.MaxTechnique.Link();
            Achievements.MaxVision.Link();

            // Trainings
            Achievements.CompleteTrainigControl.Link();
            Achievements.CompleteTrainigEndurance.Link();
            Achievements.CompleteTrainigPower.Link();
            Achievements.CompleteTrainigTechnique.Link();
            Achievements.CompleteTrainigVision.Link();

            // Skills A2
            Achievements.ObtainBananaShot.Link();
            Achievements.ObtainFocus.Link();
            Achievements.ObtainPowerShot.Link();
            Achievements.CompleteFocus.Link();
            Achievements.CompleteBananaShot.Link();
            Achievements.CompletePowerShot.Link();
            Achievements.CompleteAllFeats.Link();

            // Contracts, Match, Money
            Achievements.SignFirstContract.Link();
            Achievements.SignContractWithSponsor.Link();
            Achievements.WinManOfTheMatch.Link();

            // These trackers are built from an identifier that is a key in AchievementsConst.Bind
            // plus a per-tracker value of 10, 25 or 50, instead of through a static Link.
            Achievements.WinManOfTheMatchMore ARM = 
                Achievements.WinManOfTheMatchMore.Create("CgkI2dWK4pYSEAIQCw", 10f);
            Achievements.WinManOfTheMatchMore BRM =
                Achievements.WinManOfTheMatchMore.Create("CgkI2dWK4pYSEAIQDA", 25f);
            Achievements.WinManOfTheMatchMore CRM =
            Achievements.WinManOfTheMatchMore.Create("CgkI2dWK4pYSEAIQDQ", 50f);
            // Created trackers are started explicitly, the same Create then Start order used in
            // SetupComponents.AchievementsMatch.
            ARM.Start();
            BRM.Start();
            CRM.Start();

            Achievements.SponsorRelationship.Link();
            Achievements.CoachRelationship.Link();
            Achievements.TeamRelationship.Link();
            Achievements.FansRelationship.Link();

            Achievements.EarnMoney10K.Link();
            Achievements.EarnMoney100K.Link();
            Achievements.EarnMoney1M.Link();
            Achievements.EarnMoney10M.Link();

            Achievements.HiresCoach.Link();
            Achievements.HiresMentor.Link();
            Achievements.HiresTrainer.Link();
            Achievements.CoachMaxLevel.Link();
            Achievements.MentorMaxLevel.Link();
            Achievements.TrainerMaxLevel.Link();

            Achievements.ScoresGoal1.Link();
            Achievements.ScoresGoal2.Link();
            Achievements.ScoresGoal3.Link();

            /* A 3 */
            // Club & World tournaments
            Achievements.WinChampionshipMatch.Link();
            Achievements.WinMatchCup.Link();
            Achievements.WinTournamentCup.Link();
            Achievements.WinLeague.Link();
            Achievements.WinLowerLeague.Link();
            Achievements.WinMatchWithDifferentGoalBy5.Link();
            // Career, Season
            Achievements.Scores20GoalInSeason.Link();
            Achievements.Perform200PassInClubInSeason.Link();
            Achievements.Perform20AssistInClubInSeason.Link();
            Achievements.Win20ManOfTheMatchInSeason.Link();
            Achievements.Scores50GoalsInCareer.Link();
            Achievements.Scores100GoalsInCareer.Link();
            // Club career
            Achievements.MoveToNewClub.Link();
            Achievements.MoveToNewClubSeriesB.Link();
            Achievements.PlayInNational.Link();
            Achievements.Complete10Seasons CSA =
                    Achievements.Complete10Seasons.Create("CgkI2dWK4pYSEAIQLA", 10f);
            CSA.Start();
            // National career
            Achievements.ScoreInternationalGoal.Link();
            Achievements.WinInternationalMatch.Link();
            Achievements.WinInternationalCup.Link();
            // Two trackers of one type with different identifiers and values 50 and 100; each is
            // started on its own.
            Achievements.ScoreNumInternationalGoals SNIG =
                    Achievements.ScoreNumInternationalGoals.Create("CgkI2dWK4pYSEAIQMg", 50f);
            SNIG.Start();
            Achievements.ScoreNumInternationalGoals SNIGB =
                    Achievements.ScoreNumInternationalGoals.Create("CgkI2dWK4pYSEAIQMw", 100f);
            SNIGB.Start();
            // Continental career
            Achievements.PlayContinentalMatch.Link();
            Achievements.ScoreContinentalGoal.Link();
            Achievements.ScoreContinentalTriple.Link();
            Achievements.WinWorldCup.Link();
            // Players
            Achievements.FansIdolAndPlay100MatchesInSameClub.Link();
            Achievements.GainAverageRatingGreaterThan8.Link();
            Achievements.WinPlayerOfTheYear.Link();
            // Tournaments
            Achievements.WinFavelas.Link();
            Achievements.WinStreet.Link();
        }
    }

    /// <summary>
    /// Receives status reports for the connection requested in Connect. Only
    /// AchievementLoadSucceeded does work, by calling AchievementsLoaded; every other listed status
    /// just breaks.
    /// </summary>
    void AchievementConnectorCallback(AchievementConnector.ConnectorStatus status, string val)
    {
        switch (status)
        {
            
            case AchievementConnector.ConnectorStatus.AuthenticationFailed:
                break; 
            case AchievementConnector.ConnectorStatus.AuthenticationSucceeded:
                break;
            case AchievementConnector.ConnectorStatus.LicenseCheckFailed:
                break;
            case AchievementConnector.ConnectorStatus.UserSignedOut:
                break;
            // Achievement handling
            case AchievementConnector.ConnectorStatus.AchievementLoadSucceeded:
                AchievementsLoaded();
                break;
            case AchievementConnector.ConnectorStatus.AchievementLoadFailed:
                break; 
            case AchievementConnector.ConnectorStatus.GameCenterResetSucceeded:
                break;
            case AchievementConnector.ConnectorStatus.GameCenterResetFailed:
                break;
        }
    }
}
