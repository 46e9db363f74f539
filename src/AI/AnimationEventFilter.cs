namespace AI {
	/// <summary>
	/// Bit masks, one bit each, so several filters can be ORed into one uint and tested with AND.
	/// </summary>
	public static class AnimationEventFilter {
		//This is a sequencing filter used as second argument in ActorEvent.
		public const uint HumanPlayer = 0x00000001;
		public const uint FieldPlayer = 0x00000002;
		public const uint Goalkeeper = 0x00000004;
		public const uint Opponent = 0x00000008;
		public const uint Teammate = 0x00000010;
		public const uint StartAnimation = 0x00000020;
		public const uint OnTarget = 0x00000040;
		public const uint BallInHand = 0x00000080;
		public const uint BallRepelled = 0x00000100;
		public const uint LeadingActor = 0x00000200;
		public const uint PathSetted = 0x00000400;
		public const uint Celebrate = 0x00000800;
		public const uint Damn = 0x00001000;  //< Actor Celebrated of a loss
        public const uint FollowActor = 0x00002000; //< Indicates that a actor should follow the animator
	}
}
