/*
 * Holds the string tag names compared against game objects, plus six integer area tag values.
 * Unity tags match on the exact string, case included, so a value here must equal the tag defined
 * in the project, not the field name. Several field names differ from their values: Opponents is
 * "Opponent", Teammates is "Teammate", GoalKeeperOpponent is "Goalkeeper", NinePin is "Ninepin"
 * and PianoPunteggio is "EnduranceGameBoard".
 */
namespace StaticConf {
    public static class Tags
    {
		public const string Untagged = "Untagged";
        /// <summary>
        /// The area tags are mutable static ints, not strings. The values 0 to 2 are the plain
        /// default, medium and hard tags, and 3 to 5 are their HP counterparts, which differ from
        /// them by three.
        /// </summary>
        public static int defaultAreaTag = 0;
        public static int mediumAreaTag = 1;
        public static int hardAreaTag = 2;
        public static int defaultHPAreaTag = 3;
        public static int mediumHPAreaTag = 4;
        public static int hardHPAreaTag = 5;
		public const string Ball = "Ball";
		public const string GoalA = "GoalA";
		public const string GoalB = "GoalB";
		public const string MatchArea = "MatchArea";
		public const string Ground = "Ground";
		public const string Opponents = "Opponent";
		public const string Goalpost = "Goalpost";
		public const string GoalKeeperOpponent = "Goalkeeper";
		public const string GoalKeeperTeammate = "GoalkeeperTeammate";
		public const string Teammates = "Teammate";
		public const string Player = "Player";
		public const string Stadium = "Stadium";
		public const string StadiumAmbient = "StadiumAmbient";
		public const string FreeKick = "FreeKick";
        public const string PianoPunteggio = "EnduranceGameBoard";
		public const string Pole = "Pole";
        public const string Silhouette = "Silhouette";
        public const string BigCone = "BigCone";
        public const string SmallCone = "SmallCone";
        public const string ConeArea = "ConeArea";
        public const string BallSelector = "BallSelector";
        public const string BallTrick = "BallTrick";
        public const string PlayerDemo = "PlayerDemo";
		public const string NinePin = "Ninepin";
		public const string SuccessArea = "SuccessArea";
        public const string TrainingBox = "TrainingBox";
        public const string TrainingColumn = "TrainingColumn";
        public const string TrainingMetalBox = "TrainingMetalBox";
        public const string TrainingMetalColumn = "TrainingMetalColumn";
        public const string SilhouetteTarget = "SilhouetteTarget";
        public const string Highlighter = "Highlighter";
        public const string BounceArea = "BounceArea";
        public const string FallArea = "FallArea";
        public const string Basket = "Basket";
        public const string Inflatable  = "Inflatable";
        public const string Flag = "Flag";
		public const string TrainingCircle = "TrainingCircle";
		public const string BallTackleQTE = "BallTackleQTE";

        public const string CommentaryItem = "CommentaryItem";

        public const string MateSelector = "MateSelector";
        public const string ArrowIndicator = "ArrowIndicator";
		
		public const string Crossbar = "Crossbar";
    }
}
