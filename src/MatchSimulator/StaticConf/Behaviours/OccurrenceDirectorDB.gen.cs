/*
 * Integer keys under which Factories registers behaviour creators, with one static class per
 * behaviour kind. Each value is computed at type initialization as the String.GetHashCode of its
 * own name. That makes it a static field rather than a const, so it cannot serve as a case label.
 * String hashing is not guaranteed stable across runtimes or processes, so the values only mean
 * something within one run.
 */
namespace MatchSimulator.StaticConf.Behaviours
{
    public static class Phase
    {
        public static int default_time = "default_time".GetHashCode();
        public static int auto = "auto".GetHashCode();
        public static int auto_plain_attack = "auto_plain_attack".GetHashCode();
        public static int cpu_contact = "cpu_contact".GetHashCode();
        public static int human_contact = "human_contact".GetHashCode();
        public static int cpu_injury = "cpu_injury".GetHashCode();
        public static int human_injury = "human_injury".GetHashCode();
        public static int standard_shoot = "standard_shoot".GetHashCode();
        public static int training = "training".GetHashCode();
    }

    /// <summary>
    /// Has no goalpost, mate_goalpost, crossbar or mate_crossbar keys, though StaticConf.ID.Outcome
    /// does.
    /// </summary>
    public static class Outcome
    {
        public static int no_effect = "no_effect".GetHashCode();
        public static int change_possession = "change_possession".GetHashCode();
        public static int advance_pitch = "advance_pitch".GetHashCode();
        public static int contact = "contact".GetHashCode();
        public static int goal = "goal".GetHashCode();
        public static int assist = "assist".GetHashCode();
        public static int corner = "corner".GetHashCode();
        public static int yellow_card = "yellow_card".GetHashCode();
        public static int red_card = "red_card".GetHashCode();
        public static int injury = "injury".GetHashCode();
        public static int success = "success".GetHashCode();
        public static int failure = "failure".GetHashCode();
    }

    public static class Actor
    {
        public static int simple_cpu_player = "simple_cpu_player".GetHashCode();
        public static int simple_human_player = "simple_human_player".GetHashCode();
        public static int training_human_player = "training_human_player".GetHashCode();
        public static int simple_team = "simple_team".GetHashCode();
        public static int simple_train_team = "simple_train_team".GetHashCode();
    }

    /// <summary>
    /// Uses the same strings as StaticConf.ID.Director, so soccer_director and training_director
    /// hold the same values in both classes.
    /// </summary>
    public static class Director
    {
        public static int soccer_director = "soccer_director".GetHashCode();
        public static int training_director = "training_director".GetHashCode();
    }
}
