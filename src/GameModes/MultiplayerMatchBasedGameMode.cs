/*
 * Online match modes built on SingleplayerMatchGameMode. The abstract base installs a data object
 * holding match counters and an exit command, and it selects the "MultiplayerMatch" setup
 * sequence. MultiplayerMatchGameMode binds this base to GameMode.MultiplayerMatch.
 */
using MatchSimulator;

namespace GameModes
{
    public class MultiplayerMatchBasedGameModeData : MultiplayerGameModeData
    {
        /// <summary>
        /// Plain counters with unchecked setters, so any int, including a negative one, is stored
        /// as given.
        /// </summary>
        private int occasion;
        private int success;
        private int failure;
        private int playerGoal;
        private int opponentGoal;

        public GameCommand exitCommand;

        public int Occasion
        {
            get { return occasion; }
            set { occasion = value; }
        }

        public int Success
        {
            get { return success; }
            set { success = value; }
        }

        public int Failure
        {
            get { return failure; }
            set { failure = value; }
        }

        public int PlayerGoal
        {
            get { return playerGoal; }
            set { playerGoal = value; }
        }

        public int OpponentGoal
        {
            get { return opponentGoal; }
            set { opponentGoal = value; }
        }

    }

    public abstract class MultiplayerMatchBasedGameMode : SingleplayerMatchGameMode
    {
        public MultiplayerMatchBasedGameMode(GameMode gameMode) : base(gameMode, GameModeGroup.Online)
        {
			// Runs after the base constructor, so this object replaces any data that the base
			// constructor stored.
			gameModeData = new MultiplayerMatchBasedGameModeData();            
		}
		
		/// <summary>
		/// Null when gameModeData holds some other data type.
		/// </summary>
		protected MultiplayerMatchBasedGameModeData multiplayerMatchBasedGameModeData
		{
			get { return gameModeData as MultiplayerMatchBasedGameModeData; }
		}
		
		protected override FootballManagement.MatchInPlayManagementData GetActiveMatchInPlay()
		{
			if(multiplayerMatchBasedGameModeData != null)
			{

			}
			
			return base.GetActiveMatchInPlay();
		}
		
		protected override string OnGetSetupSequence()
		{
			return "MultiplayerMatch";
		}
	}
	
	public class MultiplayerMatchGameModeData : MultiplayerMatchBasedGameModeData
	{
	}

    public class MultiplayerMatchGameMode : MultiplayerMatchBasedGameMode
    {
        public MultiplayerMatchGameMode() : base(GameMode.MultiplayerMatch)
        {
        }
    }
}
