namespace StaticConf {

    /// <summary>
    /// State names must match the state identifiers inside the FSM configuration file exactly; a
    /// mismatch leaves the state unreachable.
    /// </summary>
    public static class FSM {

        public static class Conf {
            /// <summary>
            /// Resource path without extension; the loader supplies the file type.
            /// </summary>
            public const string fileName = "Conf/FSM/football_fsm_v2";
            /// <summary>
            /// Holds the same string as States.Intro, so the machine starts in the intro state;
            /// change both together.
            /// </summary>
            public const string initialState = "intro";
        }

        public static class States {
            // in match states
            public const string Intro = "intro";
            public const string Commentary = "commentary";
            public const string Action = "action";
            public const string MatchStart = "match_start";
            public const string CheckCompetitionWon = "check_competition_won";
            public const string MatchEnd = "match_end";
            public const string MatchReward = "match_reward";
            public const string MatchPause = "match_pause";
            public const string MatchBreak = "match_break";

            // in menu states
            public const string LoadingMainMenu = "loading_main_menu"; // not in the graph yet, just to make things work with partial state
            public const string PreMainMenu = "pre_main_menu";
            public const string LoadingGameMenu = "loading_game_menu";
            public const string MultiplayerGameMenuInit = "multiplayer_game_menu_init";
            public const string LoadingGameMode = "loading_game_mode";

            // in match training states
            public const string TrainStart = "train_start";
            public const string TrainRunning = "train_running";
            public const string TrainEnd = "train_end";

            // in match tutorial states
            public const string TutorialStart = "tutorial_start";
            public const string TutorialRunning = "tutorial_running";
            public const string TutorialPause = "tutorial_pause";
            public const string TutorialEnd = "tutorial_end";

            // in menu states
            public const string MainMenu = "main_menu";
            public const string GameMenu = "game_menu";
            /// <summary>
            /// Runs the not-in-match menu setup before GameMenu is shown.
            /// </summary>
            public const string GameMenuInit = "game_menu_init";		// this state initializes the not_in_match menu, this is not the right place for it, needed a state
            public const string NewGameMenuInit = "new_game_menu_init";
            public const string EventMenuInit = "event_menu_init";
            public const string OffersMenuInit = "offers_menu_init";
            public const string TrainMenuInit = "train_menu_init";
            public const string StatusMenuInit = "status_menu_init";
            public const string TrainCoachMenuInit = "train_coach_menu_init";

            public const string NewGameMenu = "new_game_menu";
            public const string ContinueMenu = "continue_menu";
            public const string AchievementsMenu = "achievements_menu";
            public const string OptionsMenu = "options_menu";
            public const string OtherGamesMenu = "other_games_menu";

            // internal state, just used as the second half of the internal's graph 'empty -> menu' transaction
            // since we cannot have call blocks along transactions, we split the transaction in
            // 2 sub-transactions 'empty -> _EMPTY_STATE_DEBUG_MEM -> menu'
            // DO NOT USE AS A TARGET state, THIS IS THE END OF A TRANSACTION
            // IS THE EQUIVALENT OF A LOGICAL PARTIAL STATE
            public const string EmptyScene = "EMPTY_STATE_DEBUG_MEM";

            // in match Challenge training states
            public const string ChallengeTrainingStart = "challengeTraining_start";
            public const string ChallengeTrainingRunning = "challengeTraining_running";
            public const string ChallengeTrainingEnd = "challengeTraining_end";

            // in menu MultiplayerTrainingEnd training states
            public const string MultiplayerTrainingEnd = "multiplayerTraining_end";

            // in menu MultiplayerMatchEnd training states
            public const string MultiplayerMatchEnd = "multiplayerMatch_end";

            // in Menu MultiplayerMatchRecap training states
            public const string MultiplayerMatchEndRecap = "multiplayerMatch_end_recap";
        }
    }

}
