/*
 * Integer keys for the shared GameplayComponents registry, each computed from a name with
 * string.GetHashCode when the class is first used. GameComponentsConfigurator registers its
 * entries under the same hash of its ID strings, so a component is found only when its configured
 * ID is exactly one of these names.
 */
namespace StaticConf
{
    /// <summary>
    /// The keys are computed at runtime and match the configurator's hashes within one run.
    /// string.GetHashCode is not guaranteed to give the same value in another process or runtime,
    /// so these values are not fit for storing.
    /// </summary>
    public static class GameComponentsID
    {
        public static readonly int MatchData = "MatchData".GetHashCode();
        public static readonly int Scheduler = "Scheduler".GetHashCode();
        public static readonly int SoccerPlayingField = "SoccerPlayingField".GetHashCode();
        public static readonly int TrajectoryTrail = "TrajectoryTrail".GetHashCode();
        public static readonly int CameraManager = "CameraManager".GetHashCode();
        public static readonly int InterceptDirector = "InterceptDirector".GetHashCode();
        public static readonly int InputDirection = "InputDirection".GetHashCode();
        public static readonly int MinigameManager = "MinigameManager".GetHashCode();
        public static readonly int FootballGameEvents = "FootballGameEvents".GetHashCode();
        public static readonly int PositionAndVelocityController = "PositionAndVelocityController".GetHashCode();
        /// <summary>
        /// Looked up by the pause, resume and skip commands in their constructors.
        /// </summary>
        public static readonly int ActionTimeout = "ActionTimeout".GetHashCode();
        public static readonly int SphereTouchDetector = "SphereTouchDetector".GetHashCode();
        public static readonly int TouchDetector = "TouchDetector".GetHashCode();
        public static readonly int MatchTiming = "MatchTiming".GetHashCode();
        /// <summary>
        /// Read in RewardShowPlayerCommand.Execute to turn off the selected scene effect.
        /// </summary>
        public static readonly int SceneEffects = "SceneEffects".GetHashCode();
        public static readonly int ShadingCenter = "ShadingCenter".GetHashCode();
        public static readonly int TimelineHandler = "TimelineHandler".GetHashCode();
        public static readonly int ActionMonitor = "ActionMonitor".GetHashCode();
        public static readonly int GaugeSystem = "GaugeSystem".GetHashCode();
        public static readonly int PlayersInMatch = "PlayersInMatch".GetHashCode();
        /// <summary>
        /// The field is named TrainingWatcher but hashes the string TrainingWatchers, so the
        /// configurator entry must use the plural form.
        /// </summary>
        public static readonly int TrainingWatcher = "TrainingWatchers".GetHashCode();
        public static readonly int GlobalEnvironmentSettings = "GlobalEnvironmentSettings".GetHashCode();
        public static readonly int ActionController = "ActionController".GetHashCode();
        public static readonly int PlayerMenuManager = "PlayerMenuManager".GetHashCode();
        public static readonly int ActionEventReceiver = "ActionEventReceiver".GetHashCode();
        public static readonly int WaitUtils = "WaitUtils".GetHashCode();
        public static readonly int PredictBallTrajectory = "PredictBallTrajectory".GetHashCode();
        public static readonly int PowerUpBarLogic = "PowerUpBarLogic".GetHashCode();
        public static readonly int ActionKinematicComponent = "ActionKinematicComponent".GetHashCode();
        public static readonly int StadiumLight = "StadiumLight".GetHashCode();
        public static readonly int PostActionWait = "PostActionWait".GetHashCode();
        public static readonly int MenuEventsLauncher = "MenuEventsLauncher".GetHashCode();
        public static readonly int DribblingDirector = "DribblingDirector".GetHashCode();
        /// <summary>
        /// Used by RewardShowPlayerCommand to fetch the Camera it repositions.
        /// </summary>
        public static readonly int MainCamera = "MainCamera".GetHashCode();
        public static readonly int CameraGauge = "CameraGauge".GetHashCode();
        public static readonly int GaugePower = "GaugePower".GetHashCode();
        public static readonly int GaugeBanana = "GaugeBanana".GetHashCode();
    }
}
