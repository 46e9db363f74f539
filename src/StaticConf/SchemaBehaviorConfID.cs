
/*
 * Holds the ids that each schema behavior uses to find its objects, grouped by behavior. Several
 * behaviors reuse the same strings, such as "Ball", "Player" and "Target". The keeper id differs
 * between behaviors: "Keeper" for free kicks and "KeeperPos" for goalkeeper position. GameboardId
 * has the same value as Tags.PianoPunteggio.
 */
namespace StaticConf
{
    public static class SchemaBehaviorConfID
    {
        public static class ManMarkingBehaviour 
		{ 
			public const string BallId = "Ball";
			public const string PlayerId = "Player";
			public const string OpponentId = "Opponent";
			
			/// <summary>
			/// Maps each of the ten teammate area ids to itself. The dictionary is a shared,
			/// mutable static, so entries added or removed anywhere affect every reader.
			/// </summary>
			public static System.Collections.Generic.Dictionary<string, string> teamMates = 
				new System.Collections.Generic.Dictionary<string, string>()
				{
					{"TeammateArea1","TeammateArea1"}, 
					{"TeammateArea2","TeammateArea2"} ,
					{"TeammateArea3","TeammateArea3"} ,
					{"TeammateArea4","TeammateArea4"} ,
					{"TeammateArea5","TeammateArea5"} ,
					{"TeammateArea6","TeammateArea6"} ,
					{"TeammateArea7","TeammateArea7"} ,
					{"TeammateArea8","TeammateArea8"} , 
					{"TeammateArea9","TeammateArea9"} , 
					{"TeammateArea10","TeammateArea10"} , 
				};
		}
        public static class FixedDistanceTargetBehaviour 
		{
			public const string TargetId = "Target";
			public const string BallId = "Ball";
        }
        public static class FreeKickBehaviour 
		{
			public const string KeeperId = "Keeper";
			public const string BarrierId = "Barrier";			
			public const string PlayerId = "Player";
			public const string BallId = "Ball";
        }
        public static class GameboardBehaviour 
		{
            public const string GameboardId = "EnduranceGameBoard";
        }
        public static class GoalkeeperPositionBehaviour 
		{
			public const string BallId = "Ball";
			public const string KeeperId = "KeeperPos";
        }
        public static class LineDistanceTargetBehaviour 
		{
			public const string TargetId = "Target";
			public const string BallId = "Ball";
        }
        public static class VisionBehaviour 
		{
			public const string PlayerId = "Player";
			public const string BallId = "Ball";
            public const string ConeAreaId = "ConeArea";
            public const string PoleId = "Pole";
            public const string SuccessAreaId = "SuccessArea";
        }
    }
}
