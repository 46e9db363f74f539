/*
 * Integer ids for configured actors, outcomes, phases and directors, each the String.GetHashCode
 * of its own name, computed at type initialization. SimulatorTools hands the Actor and Director
 * ids to the actor and director builders as the configuration to build: empty_team for each team,
 * human_player and cpu_player for its players, and soccer_director for the director.
 */
namespace MatchSimulator.StaticConf.ID
{
    public static class Actor
    {
        public static int cpu_player = "cpu_player".GetHashCode();
        public static int human_player = "human_player".GetHashCode();
        public static int human_training_player = "human_training_player".GetHashCode();
        public static int mixed_team = "mixed_team".GetHashCode();
        public static int cpu_team = "cpu_team".GetHashCode();
        public static int human_team = "human_team".GetHashCode();
        public static int empty_team = "empty_team".GetHashCode();
        public static int empty_train_team = "empty_train_team".GetHashCode();
    }

    /// <summary>
    /// Names shared with StaticConf.Behaviours.Outcome use the same strings, so they hold equal
    /// values in both classes.
    /// </summary>
    public static class Outcome
    {
        public static int no_effect = "no_effect".GetHashCode();
        public static int change_possession = "change_possession".GetHashCode();
        public static int advance_pitch = "advance_pitch".GetHashCode();
        public static int contact = "contact".GetHashCode();
        public static int goal = "goal".GetHashCode();
        public static int goalpost = "goalpost".GetHashCode();
        public static int mate_goalpost = "mate_goalpost".GetHashCode();
        public static int crossbar = "crossbar".GetHashCode();
        public static int mate_crossbar = "mate_crossbar".GetHashCode();
        public static int assist = "assist".GetHashCode();
        public static int corner = "corner".GetHashCode();
        public static int yellow_card = "yellow_card".GetHashCode();
        public static int red_card = "red_card".GetHashCode();
        public static int injury = "injury".GetHashCode();
        public static int success = "success".GetHashCode();
        public static int failure = "failure".GetHashCode();
    }

    /// <summary>
    /// No name here is shared with StaticConf.Behaviours.Phase, but injury, corner and contact are
    /// also Outcome names in this file, so those phase and outcome ids are equal ints; ids are only
    /// distinct within one class.
    /// </summary>
    public static class Phase
    {
        public static int time = "time".GetHashCode();
        public static int dribbling = "dribbling".GetHashCode();
        public static int tackle = "tackle".GetHashCode();
        public static int pass = "pass".GetHashCode();
        public static int receive = "receive".GetHashCode();
        public static int intercept = "intercept".GetHashCode();
        public static int injury = "injury".GetHashCode();
        public static int corner = "corner".GetHashCode();
        public static int contact = "contact".GetHashCode();
        public static int free_kick = "free_kick".GetHashCode();
        public static int penalty = "penalty".GetHashCode();
        public static int final_penalty = "final_penalty".GetHashCode();
        public static int shoot = "shoot".GetHashCode();
        public static int common_training = "common_training".GetHashCode();
    }

    public static class Director
    {
        public static int soccer_director = "soccer_director".GetHashCode();
        public static int training_director = "training_director".GetHashCode();
    }
}
