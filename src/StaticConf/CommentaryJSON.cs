/*
 * Holds hashed commentary tags, resource paths and the JSON key names used to read the
 * phase-to-commentary file and the per-language sentence files.
 */
using UnityEngine;
using StaticConf;

namespace StaticConf {
    public static class CommentaryJSON
    {
        /// <summary>
        /// These static fields are not readonly, so any code can reassign them. Each value is a
        /// string hash that is only comparable within one run.
        /// </summary>
        public static int Receive_Tag = "receive".GetHashCode();
        public static int SubstitutionIn_Tag = "substitutionIn".GetHashCode();
        public static int SubstitutionOutInjured_Tag = "substitutionOut_injury".GetHashCode();
        public static int SubstitutionOutLowEnergy_Tag = "substitutionOut_lowEnergy".GetHashCode();
        public static int SubstitutionOut_Tag = "substitutionOut".GetHashCode();

        /// <summary>
        /// Paths for the commentary files; the language file path is completed by something else,
        /// as the XX in the file name below shows.
        /// </summary>
        public const string fileCommentaryIDs = "Commentary/PhaseOutcomeTOCommentary";
        public const string fileSentences = "Commentary/Languages/Commentary";
        public const string commentaryLanguagePrefix = "Commentary.";

        //file Commentary/PhaseOutcomeTOCommentary.txt
        public const string PhaseToCommentaryRoot = "phase";
        /// <summary>
        /// PhaseID and OutcomeID share the key "id"; they are read from different objects, the
        /// phase and the outcome entries.
        /// </summary>
        public const string PhaseID = "id";
        public const string OutcomesList = "outcome";
        public const string OutcomeID = "id";
        public const string CommentaryID = "commentary";
        public const string RequiredComment = "required";
        public const string SecondHalfID = "commentarySecondHalf";

        //file Commentary/Languages/Commentary_XX.txt
        public const string CommentaryRoot = "commentary";
        public const string LocalCommentaryID = "id";
        public const string SentencesList = "text";
    }
}
