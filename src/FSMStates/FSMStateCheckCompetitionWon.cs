/*
 * Detects when the main player wins a competition final, and on entering the state plays a won-cup
 * cutscene whose scene schema depends on the competition's type and level. The main player's
 * OnWonCompetition event records the team and instance id. For finals, it also sets a static flag
 * and picks the schema from matchSchema. OnCompletedMatch clears the flag when a later match
 * belongs to a different competition. OnEnteringState consumes the flag, shows the won-cup page,
 * switches to the scene camera and starts the WonChampsCutScene batch after InitParam has written
 * the schema into it. Leaving stops the crowd audio and runs MatchRewardCommand.
 */
using System;
using System.Collections.Generic;
using StaticConf;
using FootballManagement;
using UIMenu;
using UnityEngine;
using Utils;

namespace FSMStates
{

	public sealed class FSMStateCheckCompetitionWon : FSMStateWithCamera
	{
		private FSMStateCheckCompetitionWon() : base("check_competition_won")
		{
			// Maps a competition type and level to a schema name. For example, League at level 2
			// gives wonCupSchemaChampionship, and StreetLeague at level 2 gives
			// wonCupSchemaFavelas. If a final's pair has no entry, the dictionary indexer in
			// HandleOnWonCompetition throws.
			matchSchema = new Dictionary<Pair<CompetitionType, int>, string>
             {
                { new Pair<CompetitionType,int>(CompetitionType.ContinentalClubsCup,1), wonCupSchemaCups_Camera01},
                { new Pair<CompetitionType,int>(CompetitionType.ContinentalClubsCup,2), wonCupSchemaCups_Camera01},
                { new Pair<CompetitionType,int>(CompetitionType.ContinentalNationsCup,1), wonCupSchemaCups_Camera02},
                { new Pair<CompetitionType,int>(CompetitionType.ContinentalNationsUnderCup,1), wonCupSchemaCups_Camera02},
                { new Pair<CompetitionType,int>(CompetitionType.FeederLeague,1), wonCupSchemaChampionship},
                { new Pair<CompetitionType,int>(CompetitionType.GlobalClubsCup,1), wonCupSchemaCups_Camera01},
                { new Pair<CompetitionType,int>(CompetitionType.GlobalNationsCup,1), wonCupSchemaCups_Camera03},
                { new Pair<CompetitionType,int>(CompetitionType.GlobalNationsUnderCup,1), wonCupSchemaCups_Camera02},
                { new Pair<CompetitionType,int>(CompetitionType.League,1), wonCupSchemaChampionship},
                { new Pair<CompetitionType,int>(CompetitionType.League,2), wonCupSchemaChampionship},
                { new Pair<CompetitionType,int>(CompetitionType.League,3), wonCupSchemaChampionship},
                { new Pair<CompetitionType,int>(CompetitionType.NationalClubsCup,1), wonCupSchemaCups_Camera02},
                { new Pair<CompetitionType,int>(CompetitionType.StreetLeague,1), wonCupSchemaStreet},
                { new Pair<CompetitionType,int>(CompetitionType.StreetLeague,2), wonCupSchemaFavelas},
             };
            // Hooks the current main player immediately, and hooks each new main player on every
            // later change.
            HandleOnMainPlayerChange();
            ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
        }
        /// <summary>
        /// Static, so this flag and compInstId are shared by all instances and survive state
        /// changes. They are set by a won final and cleared when the state consumes them or a match
        /// of another competition completes.
        /// </summary>
        private static bool wonCompetition = false;
        private const string wonChampsPath = "WonChamps";

        private const string wonCupSchema = "wonCupSchema";
        private const string wonCupSchemaCups = "wonCupSchemaCups";
        private const string wonCupSchemaCups_Camera01 = "wonCupSchemaCups_Camera01";
        private const string wonCupSchemaCups_Camera02 = "wonCupSchemaCups_Camera02";
        private const string wonCupSchemaCups_Camera03 = "wonCupSchemaCups_Camera03";
        private const string wonCupSchemaChampionship = "wonCupSchemaChampionship";
        private const string wonCupSchemaStreet = "wonCupSchemaStreet";
        private const string wonCupSchemaFavelas = "wonCupSchemaFavelas";
        private static int compInstId;
        private string selectedSchema;
        private TeamId teamId;
        private int competitionInstId;
        private readonly Dictionary<Pair<CompetitionType,int>,string> matchSchema;
        /// <summary>
        /// Reused as the lookup key for each win. It is only read by the dictionary and never
        /// stored as a key, so overwriting its fields leaves matchSchema unchanged.
        /// </summary>
        private Pair<CompetitionType, int> matchTmpPair = new Pair<CompetitionType, int>(CompetitionType.StreetLeague, 1);
    	
        public static FSMState Create()
        {
            return new FSMStateCheckCompetitionWon();
        }
        
        private void HandleOnMainPlayerChange()
        {
            if(ManagementDataManager.GetInstance().MainPlayer != null)
            {
                ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
                ManagementDataManager.GetInstance().MainPlayer.OnWonCompetition += HandleOnWonCompetition;  
            }
        }
        
        /// <summary>
        /// Suppose final instance 42 was won. A completed match whose competition HashCode is 42
        /// keeps the flag, and one with 57 clears it. So the cutscene plays only if the state is
        /// entered before a match of another competition completes.
        /// </summary>
        private void HandleOnCompletedMatch(MatchSimulationType simulationType, FootballManagement.Match match)
        {
            if(wonCompetition && compInstId != match.competition.HashCode)
            {
                wonCompetition = false;
            }
        }
        
        /// <summary>
        /// teamId and competitionInstId are stored for every win, final or not. Only a Final
        /// subtype sets the flag and selectedSchema; any other subtype clears the flag and
        /// compInstId.
        /// </summary>
        private void HandleOnWonCompetition(TeamId iteamId, int icompetitionInstId)
        {
            teamId = iteamId;
            competitionInstId = icompetitionInstId;
            CompetitionInstanceData data = ManagementDataManager.GetInstance().GetCompetitionInstanceById(competitionInstId);
            if(data.Competition.SubType == CompetitionSubType.Final)
            {
                wonCompetition = true;
                compInstId = competitionInstId;
                matchTmpPair.first = data.Competition.Type;
                matchTmpPair.second = data.Competition.Level;
                selectedSchema = matchSchema[matchTmpPair];
            }
            else
            {
                wonCompetition = false;
                compInstId = 0;                
            }
        }

        public bool HasWonCompetition
        {
            get {return wonCompetition;}
        }

        public override void OnEnteringState ()
        {
            // With no pending win nothing happens here, yet OnEnteredState still passes the last
            // stored team and instance to the won-cup page.
            if(wonCompetition)
            {
                // if the user has won the competition, activate the cutscene and show the won cup page
                wonCompetition = false;
                compInstId = 0;
                
                // audio
                StadiumAmbienceManager.Instance.PlayCriticalSuccess();
                
                UIController.Menu.ShowContentsAndHideAll(new int[] { "PageWonCupContent".GetHashCode() });
                ActivateSceneCamera(true);

                CommandScheduler scheduler = GameplayComponents.Instance.GetObjectComponent<CommandScheduler>(GameComponentsID.Scheduler);
                BaseCommandsBatch wonCupBatch = scheduler.GetCommandsBatch(BatchID.WonChampsCutScene);
                // InitParam has to run before the batch is pushed so the batch carries
                // selectedSchema, which comes from the latest final won.
                InitParam(wonCupBatch);
                scheduler.PushCommandsBatch(wonCupBatch, false);
                scheduler.StartCommandsBatch();
            }
        }
        public override void OnEnteredState()
        {
            UIController.Menu.GetMenuContent<PageWonCupContent>("PageWonCupContent".GetHashCode()).SetWonCompetition(teamId, competitionInstId);
        }

        public override void OnLeavingState ()
        {
            // stop the crowd noise
            StadiumAmbienceManager.Instance.StopCrowd(AudioSourcePlus.AudioSourceStopMode.StopAndRemoveClipReference);

            // Runs on every exit from this state, whether or not the cutscene played.
            GameCommand cmd = new MatchRewardCommand();
            cmd.Execute();
        }

        private void InitParam(BaseCommandsBatch iBatch)
        {
            // Casts the WonChampsCutScene batch to WonCupBatch, uses its indexer to pick the scene
            // settings for selectedSchema, and points the environment setup at the schema of that
            // name under WonChamps with specular off.
            WonCupBatch wonCupBatch = (WonCupBatch)iBatch;
            wonCupBatch.wonCupParameters.wonCupSceneSettings = wonCupBatch[selectedSchema];

            SetupEnvironmentParam environmentParam = wonCupBatch.parameters as SetupEnvironmentParam;
            environmentParam.schemaLoadInfo.name = selectedSchema;
            environmentParam.schemaLoadInfo.path = wonChampsPath;
            environmentParam.schemaLoadInfo.specular = false;
        }

    }

}
