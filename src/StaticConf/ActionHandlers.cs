/*
 * Maps each action handler name to an int by hashing its string once, when the class is first
 * used. Callers compare these ints instead of strings. Because string.GetHashCode can give
 * different values in different runtimes or processes, the numbers are only meaningful within one
 * run and should not be stored.
 */
using UnityEngine;
using StaticConf;

namespace StaticConf {
    public static class ActionHandlers {
        public static readonly int ActionCPU = "ActionCPU".GetHashCode();
        public static readonly int ActionHuman = "ActionHuman".GetHashCode();
        public static readonly int ActionShoot = "ActionShoot".GetHashCode();
        public static readonly int RegularShoot = "RegularShoot".GetHashCode();
        public static readonly int PenaltyShoot = "PenaltyShoot".GetHashCode();
        public static readonly int TrainingShoot = "TrainingShoot".GetHashCode();
        public static readonly int TutorialShoot = "TutorialShoot".GetHashCode();
        public static readonly int TutorialPass = "TutorialPass".GetHashCode();
        public static readonly int TackleQTE = "TackleQTE".GetHashCode();
		public static readonly int InterceptQTE = "InterceptQTE".GetHashCode();
        public static readonly int DribblingQTE = "DribblingQTE".GetHashCode();
        public static readonly int ChallengeTrainingShoot = "ChallengeTrainingShoot".GetHashCode();
    }
}
