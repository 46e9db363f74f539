/*
 * An on-screen debug panel that drives the football management systems by hand: starting or
 * loading a game, generating players, saving, adding and consuming items, signing contracts,
 * advancing the calendar, simulating matches and printing xp figures. OnGUI redraws every control
 * on each GUI event, so text field contents and toggles live in fields and are written back on
 * each call. Scheduling and playing share the match player: Schedule advances weeks until matches
 * are scheduled, and Play completes the active match with a random score, so the play buttons
 * appear only while matches are in play.
 */
using UnityEngine;
using System.Collections.Generic;
using FootballManagement;

public class ManagementTest : MonoBehaviour {

    const char XORValue = '&'; 

    /// <summary>
    /// Kept across GUI calls so the label above the Pick button keeps showing the last pick.
    /// </summary>
    Player randomPlayer = null;

    /// <summary>
    /// Year and week text shown in the Set Week fields, refreshed from the game's calendar by
    /// InitWeekDisplay.
    /// </summary>
    string newYear;
    string newWeek;

    /// <summary>
    /// Set once a game is created or loaded. It gates the week editor, which reads selectedGame.
    /// </summary>
    bool gameInitialized = false;
    bool resetPlayersNames = false;
    bool generateCustomNamesPlaceholder = false;

    void Start () {
    }

    /// <summary>
    /// Called after a new game, a load and scheduling, so the editable fields match the current
    /// calendar time.
    /// </summary>
    void InitWeekDisplay()
    {
        var dataManager = ManagementDataManager.GetInstance();
        newYear = dataManager.selectedGame.CurrentCalendarTime.year.ToString();
        newWeek = dataManager.selectedGame.CurrentCalendarTime.week.ToString();
    }

    /// <summary>
    /// Text field contents must persist in fields because GUI.TextField returns the edited text on
    /// each call instead of storing it.
    /// </summary>
    string newContractTeamId = string.Empty;
    string teamToJoin = "Torino";
    string xpText = string.Empty;
    void OnGUI()
    {
        
        if(GUI.Button(new Rect(20f,0f,200f,40f), "New Game"))
        {
            var dataManager = ManagementDataManager.GetInstance();
            
            // Initialize already one game with one player
            ManagementGameInitializer.NewGame(1);
            MainPlayerCreationData mainPlayerData = new MainPlayerCreationData();
            mainPlayerData.name = "PellaNia";
            mainPlayerData.surname = "Von Gandolfen";
            mainPlayerData.countryId = dataManager.GetCountryByFullId("Italy").Data.HashCode;
            mainPlayerData.shirtNum = 15;
            mainPlayerData.eyesColor = Color.green;
            mainPlayerData.hairColor = Color.black;
            mainPlayerData.skinColor = "aaa";
            mainPlayerData.eyesType = "Eye_01";
            mainPlayerData.jawType = "Jaw_01";
            mainPlayerData.noseType = "Nose_01";
            mainPlayerData.height = 180;
            mainPlayerData.muscles = "Zero_ID";
                        
            gameInitialized = true;

            InitWeekDisplay();
        }

        var mainDataManager = ManagementDataManager.GetInstance();
        // The first-contract controls appear only while a main player exists who has no club.
        if(mainDataManager.MainPlayer != null && mainDataManager.MainPlayer.Club == null )
        {
            teamToJoin = GUI.TextField(new Rect(440f, 0f, 150f, 40f), teamToJoin);

            if(GUI.Button(new Rect(230f, 0f, 170f, 40f), "Sign with team: "))
            {
                var dataManager = ManagementDataManager.GetInstance();
                // Looks the team up by name first. If that fails, it builds a TeamId from the hash
                // codes of the typed text and of "Italy" and asks the data manager, which may load
                // the teams asset.
                Team teamToSign = dataManager.GetTeamByName(teamToJoin);
                if(teamToSign == null)
                {
                    teamToSign = dataManager.GetTeamById(new TeamId(teamToJoin.GetHashCode(), ("Italy").GetHashCode()), TeamNotFoundReaction.LoadTeamsAsset);
                }
                if(teamToSign == null)
                {
                    Debug.Log("Can't find team '" + teamToJoin + "', no name or id match");
                }
                else
                {
                    Debug.Log("Signed with team '" + teamToJoin + "'");
                    MainPlayerGeneration.MainPlayerFirstContract(teamToSign);
                }
            }
        }

        if(GUI.Button(new Rect(20f,50f,200f,40f), "Load Game"))
        {
            // The flag and the week display change only when LoadGame reports success.
            if(ManagementGameInitializer.LoadGame())
            {
                gameInitialized = true;
                InitWeekDisplay();
            }
        }
        
        // Toggle states are read on every GUI call and passed to player generation when its button
        // is pressed.
        resetPlayersNames = GUI.Toggle(new Rect(240f, 100f, 400f, 30f), resetPlayersNames, "Reset Players custom names");
        generateCustomNamesPlaceholder = GUI.Toggle(new Rect(240f, 120f, 400f, 30f), generateCustomNamesPlaceholder, "Generate new Players custom names placeholders");

        if(GUI.Button(new Rect(20f,100f,200f,40f), "Generate players"))
        {
            PlayersGeneration playersGen = new PlayersGeneration();
            playersGen.GeneratePlayers(resetPlayersNames, generateCustomNamesPlaceholder);
        }
        
        if(GUI.Button(new Rect(20f,150f,200f,40f), "Save all"))
        {
            SaveManager.SaveAll();
        }

        if(GUI.Button(new Rect(20f,200f,200f,40f), "Add consumables"))
        {
            var mgsDataManager = ManagementDataManager.GetInstance();
            
            // Consumables are looked up by the hash code of their id strings.
            var footballShoesConsumable = mgsDataManager.GetConsumableById("footballShoe1".GetHashCode());
            var yellowDrinkConsumable = mgsDataManager.GetConsumableById("drink2".GetHashCode());
            var redDrinkConsumable = mgsDataManager.GetConsumableById("drink1".GetHashCode());
            var otherDrinkConsumable = mgsDataManager.GetConsumableById("drink2".GetHashCode());
            
            mgsDataManager.MainPlayer.Data.AddConsumable(footballShoesConsumable, 1);
            mgsDataManager.MainPlayer.Data.AddConsumable(yellowDrinkConsumable, 1);
            mgsDataManager.MainPlayer.Data.AddConsumable(redDrinkConsumable, 1);
            mgsDataManager.MainPlayer.Data.AddConsumable(otherDrinkConsumable, 1);
            mgsDataManager.MainPlayer.Data.AddConsumable(yellowDrinkConsumable, 1);
        }
        
        if(GUI.Button(new Rect(750f,200f,200f,40f), "Consume Shoe"))
        {
            var mgsDataManager = ManagementDataManager.GetInstance();
            
            // Consumes one unit of the equipped football shoes.
            mgsDataManager.MainPlayer.Data.ConsumeEquippedConsumable(ConsumableType.FootballShoes, 1);
        }


        if(randomPlayer != null)
        {
            GUI.Label(new Rect(240,250,200,40), randomPlayer.Data.Name + " " + randomPlayer.Data.Surname);
        }
        if(GUI.Button(new Rect(20f,250f,200f,40f), "Pick random player"))
        {
            var dataManager = ManagementDataManager.GetInstance();

            Dictionary<int, Player> players = dataManager.GetPlayers();
            
            // The keys are copied into a list so one can be picked by index. Random.Range with
            // ints excludes its upper bound, so the index stays within 0..Count-1, and the key
            // found there selects the player.
            List<int> playersKeys = new List<int>(players.Keys);
            int randomPlayerKeyIndex = playersKeys[Random.Range(0,playersKeys.Count)];
            randomPlayer = players[randomPlayerKeyIndex];
        }

        if(GUI.Button(new Rect(20f,300f,200f,40f), "Emulate import ext. file"))
        {
        }
        
        if(GUI.Button(new Rect(20f,350f,200f,40f), "Emulate export ext. file"))
        {
        }
        
        // The week editor needs a selected game, so it stays hidden until a game is created or
        // loaded.
        if(gameInitialized)
        {            
            newYear = GUI.TextField(new Rect(240f, 400f, 80f, 40f), newYear);
            newWeek = GUI.TextField(new Rect(340f, 400f, 80f, 40f), newWeek);
            if(GUI.Button(new Rect(20f,400f,200f,40f), "Set Week"))
            {
                var dataManager = ManagementDataManager.GetInstance();
                // The edited week and year take effect only once passed to ApplyData. int.Parse
                // needs both fields to hold whole numbers.
                var newWeekTime = dataManager.selectedGame.CurrentCalendarTime;
                newWeekTime.week = int.Parse(newWeek);
                newWeekTime.year = int.Parse(newYear);
                dataManager.selectedGame.ApplyData(newWeekTime);
                Debug.Log("current week set to " + dataManager.selectedGame.CurrentCalendarTime);
            }
        }
        
        if(GUI.Button(new Rect(20f,450f,200f,40f), "Schedule"))
        {
            Schedule();
        }
        // Playing is offered only while the match player has matches in play.
        if(MatchPlayer.GetInstance().NumMatchesInPlay > 0)
        {
            if(GUI.Button(new Rect(200f,450f,200f,40f), "Play! (simulate)"))
            {
                Play();
            }
        }

        // The combined button's label says whether it will also play after scheduling, judged from
        // the state before this press.
        string scheduleText;
        if(MatchPlayer.GetInstance().NumMatchesInPlay > 0)
        {
            scheduleText = "Schedule & Play! (simulate)";
        }
        else
        {
            scheduleText = "Schedule!";
        }

        var managementDataManager = ManagementDataManager.GetInstance();

        if(GUI.Button(new Rect(20f,500f,200f,40f), scheduleText))
        {
            Schedule();
            // Scheduling runs first. A match is then simulated only if no main-player contract is
            // still in Negotiation and scheduling left matches in play.
            bool playerIsNegotiatingButNotSigned = false;
            if(managementDataManager.MainPlayer != null)
            {
                var contracts = managementDataManager.MainPlayer.Contracts;
                for(var c=0; c<contracts.Count; ++c)
                {
                    var actualContract = contracts[c];
                    if(actualContract.Data.phase == ContractPhase.Negotiation)
                    {
                        playerIsNegotiatingButNotSigned = true;
                        break;
                    }
                }
            }

            if(!playerIsNegotiatingButNotSigned && MatchPlayer.GetInstance().NumMatchesInPlay > 0)
            {
                Play();
            }
        }

        if(GUI.Button(new Rect(400f,500f,200f,40f), "team  color"))
        {
        }

        if(managementDataManager.MainPlayer != null)
        {
            // Collects every contract in Negotiation so one can be picked at random; the button
            // shows only if at least one exists.
            bool playerIsNegotiatingButNotSigned = false;
            var contracts = managementDataManager.MainPlayer.Contracts;
            var contractsInNegotiation = new List<PlayerContract>();
            for(var c=0; c<contracts.Count; ++c)
            {
                var actualContract = contracts[c];
                if(actualContract.Data.phase == ContractPhase.Negotiation)
                {
                    playerIsNegotiatingButNotSigned = true;
                    contractsInNegotiation.Add(actualContract);
                }
            }
            
            if(playerIsNegotiatingButNotSigned)
            {
                if(GUI.Button(new Rect(20f,550f,200f,40f), "Sign a random contract"))
                {
                    var contractIndex = UnityEngine.Random.Range(0, contractsInNegotiation.Count);
                    var contractToSign = contractsInNegotiation[contractIndex];

                    // One negotiating contract is signed, and then every remaining team
                    // negotiation of the main player is failed.
                    PlayersContractsHandler.SignTeamContract(contractToSign);
                    PlayersContractsHandler.FailAllNegotiatingContracts(managementDataManager.MainPlayer, ContractorType.Team);
                }
            }
        }

        newContractTeamId = GUI.TextField(new Rect(240f, 600f, 150f, 40f), newContractTeamId);
        if(GUI.Button(new Rect(20f,600f,200f,40f), "Sign contract with team:"))
        {
            var dataManager = ManagementDataManager.GetInstance();

            // Uses the same name-then-TeamId lookup as the first-contract button.
            Team teamToJoin = dataManager.GetTeamByName(newContractTeamId);
            if(teamToJoin == null)
            {
                teamToJoin = dataManager.GetTeamById(new TeamId(newContractTeamId.GetHashCode(), ("Italy").GetHashCode()), TeamNotFoundReaction.LoadTeamsAsset);
            }
            if(teamToJoin == null)
            {
                Debug.Log("Can't find team '" + newContractTeamId + "', no name or id match");
            }
            else
            {
                var signedContract = dataManager.MainPlayer.SignedClubContract;
                // Each bonus is the current signed contract's value plus one, so the new deal
                // always beats the old one; this needs a signed club contract, otherwise
                // nothing is offered.
                if(signedContract == null)
                {
                    Debug.Log("Main player has no signed club contract, can't sign with team '" + newContractTeamId + "'");
                    return;
                }
                var contractNegotiation = PlayersContractsHandler.NewPlayerTeamContractNegotiation(
                    dataManager.MainPlayer, teamToJoin,
                    signedContract.Data.matchMoney + 1,
                    signedContract.Data.goalMoney + 1,
                    signedContract.Data.assistMoney + 1,
                    signedContract.Data.manOfTheMatchMoney + 1);
                PlayersContractsHandler.SignTeamContract(contractNegotiation);
                Debug.Log("Player '" + contractNegotiation.Player.Data.Name + contractNegotiation.Player.Data.Surname + "' signed a contract with team '" + contractNegotiation.Contractor.Data.Name + "'");
            }
        }

        if(GUI.Button(new Rect(20f,650f,200f,40f), "Get Weeks Ranges"))
        {
            var dataManager = ManagementDataManager.GetInstance();
            
            Player player = dataManager.MainPlayer;
            var calendarTime = dataManager.selectedGame.CurrentCalendarTime;
            
            // Logs each competition the main player's teams take part in this year, with its
            // phases and the group numbers within them.
            var competitionsCaps = player.GetTeamsCompetitionsCapsInYear(calendarTime.year);
            
            foreach(var competitionCap in competitionsCaps)
            {
                string competitionLine = "COMPETITION " + competitionCap.competitionInstance.ID + " ";
                int totGroupsNums = 0;
                int phases = 0;
                foreach(var phase in competitionCap.phases)
                {
                    phases++;
                    if(phases > 1)
                    {
                        competitionLine += " -- ";
                    }
                    competitionLine += " phase n. " + phase.phaseNum + " groups ";
                    foreach(var groupNum in phase.groupsNums)
                    {
                        // totGroupsNums counts groups across all phases of the competition, so
                        // only the very first group overall has no leading comma.
                        totGroupsNums++;
                        if(totGroupsNums > 1){
                            competitionLine += ",";
                        }
                        competitionLine += groupNum;
                    }
                }
                
                Debug.Log(competitionLine);
            }
        }

        int xp = 0;
        xpText = GUI.TextField(new Rect(440f, 700f, 150f, 40f), xpText);
        // The button does nothing while the xp field is empty. Otherwise the typed xp goes through
        // the level, next-level percentage, next-level xp and remaining-xp helpers, and each
        // result is logged.
        if(GUI.Button(new Rect(20f,700f,200f,40f), "Xp for next year") && xpText != string.Empty)
        {
            xp = int.Parse(xpText);

            int level = PlayerStatsUtils.LevelByXp(xp);
            Debug.Log("level = " + level);

            float nextLevelPercentage = PlayerStatsUtils.NextLevelPercentage(xp);
            Debug.Log("nextLevelPercentage = " + nextLevelPercentage + " %");

            int nextLevelXp = PlayerStatsUtils.NextLevelXp(level);
            Debug.Log("nextLevelXp = " + nextLevelXp + " xp");

            float xpAmountToNextLevel = PlayerStatsUtils.XpAmountToNextLevel(xp);
            Debug.Log("xpAmountToNextLevel = " + xpAmountToNextLevel + " xp");
        }
    }

    /// <summary>
    /// Advances the calendar one week at a time until some matches are scheduled, for at most 100
    /// attempts, and stops early when the year rolls over. Competition instances are generated
    /// once, while matches are regenerated on every attempt. Example: if the current week has
    /// nothing and the next has three matches, the first attempt moves the calendar on and the
    /// second schedules three and ends the loop.
    /// </summary>
    void Schedule()
    {
        MatchesGeneration.GenerateCompetitionInstances();
        
        var dataManager = ManagementDataManager.GetInstance();
        
        int numScheduledMatches = 0;
        int numIterations = 0;
        bool schedulingFinishedInNewYear = false;
        while(numScheduledMatches == 0 && numIterations < 100)
        {
            MatchesGeneration.GenerateMatches();
            ++numIterations;
            
            var oldYear = dataManager.selectedGame.CurrentCalendarTime.year;
            var oldCalendarTimeStr = dataManager.selectedGame.CurrentCalendarTime.ToString();
            
            Debug.Log("Scheduling " + oldCalendarTimeStr);
            
            // A zero count is the signal to move on to the next week.
            numScheduledMatches = MatchesScheduler.ScheduleMatches(dataManager.selectedGame.CurrentCalendarTime, false);
            
            if(numScheduledMatches == 0)
            {
                var calendarTime = dataManager.selectedGame.CurrentCalendarTime;
                // Adding 1 moves the calendar time forward, and only ApplyData stores it in the
                // game.
                calendarTime += 1;
                dataManager.selectedGame.ApplyData(calendarTime);

                // New-year consequences are applied as soon as the year changes, before the loop
                // halts.
                if(oldYear < dataManager.selectedGame.CurrentCalendarTime.year)
                {
                    Scheduling.ApplyNewYearConsequences();
                }
                
                var newCalendarTimeStr = dataManager.selectedGame.CurrentCalendarTime.ToString();
                
                Debug.Log("Calendar: " + oldCalendarTimeStr + " -> " + newCalendarTimeStr);
                if(oldYear < dataManager.selectedGame.CurrentCalendarTime.year)
                {
                    Debug.Log("NEW YEAR, HALT SCHEDULING");
                    schedulingFinishedInNewYear = true;
                    break;
                }
            }
            else
            {
                Debug.Log("Scheduled " + numScheduledMatches + " matches");
            }
        }

        // Interested leagues for the main player are generated only when scheduling stopped at a
        // new year.
        bool generateInterestedTeams = false;
        if(schedulingFinishedInNewYear)
        {
            generateInterestedTeams = true;
        }
        
        if(generateInterestedTeams){
            Debug.Log("NEW YEAR -> GenerateInterestedTeamsContracts");
            PlayersContractsHandler.GenerateInterestedLeaguesNewYear(dataManager.MainPlayer, 0);
        }
        
        // Refreshes the week fields to the calendar time that scheduling ended on.
        InitWeekDisplay();
    }

    /// <summary>
    /// Simulates the active match with a random score that is never a draw. Each side gets 0 to 4
    /// goals, and on a tie a coin flip gives one side one more, so 2-2 becomes 3-2 or 2-3. The
    /// score is written into the match data before CompleteMatch is called, and with no active
    /// match nothing happens.
    /// </summary>
    void Play()
    {
        int homeGoals = Random.Range(0, 5);
        int awayGoals = Random.Range(0, 5);
        if(homeGoals == awayGoals)
        {
            if(Random.Range(0, 2) == 0){
                homeGoals++;
            }else{
                awayGoals++;
            }
        }

        MatchInPlayManagementData matchInPlay = MatchPlayer.GetInstance().ActiveMatchInPlay;
        if(matchInPlay != null)
        {
            matchInPlay.match.matchData.goalsHomeTeam = homeGoals;
            matchInPlay.match.matchData.goalsAwayTeam = awayGoals;
            MatchPlayer.GetInstance().CompleteMatch(matchInPlay.match);
        }
    }
}
