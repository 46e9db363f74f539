/*
 * Copies the local human's match performance into the multiplayer game mode data, then exits the
 * mode. Success is derived as played minus failed actions: 20 played and 5 failed give Occasion
 * 20, Success 15, Failure 5. PlayerGoal comes from the local human's team, and OpponentGoal from
 * the team without the local human.
 */
using GameModes;
using MatchDataConverter;
using StaticConf;

namespace FSMStates
{
    public sealed class FSMStateMultiplayerMatchEndRecap : FSMState
	{
		private FSMStateMultiplayerMatchEndRecap() : base("multiplayerMatch_end_recap")
		{
		}
		
		public static FSMState Create()
		{
			return new FSMStateMultiplayerMatchEndRecap();
		}

		public override void OnEnteringState()
		{
            FootballMatchData matchData = GameplayComponents.Instance.GetComponentAs<FootballMatchData>(GameComponentsID.MatchData);
            MultiplayerMatchBasedGameModeData data = ZenmeLorGameModeLauncher.Instance.GetData<MultiplayerMatchBasedGameModeData>(GameMode.MultiplayerMatch);
            data.Occasion = matchData.GetLocalHumanPlayer().Performance.playedActions;
            data.Success = matchData.GetLocalHumanPlayer().Performance.playedActions - matchData.GetLocalHumanPlayer().Performance.failedActions;
            data.Failure = matchData.GetLocalHumanPlayer().Performance.failedActions;
            data.PlayerGoal = matchData.GetLocalHumanTeam().Performance.totalGoals;
            data.OpponentGoal = matchData.GetTeamWithoutLocalHuman().Performance.totalGoals;
            ZenmeLorGameModeLauncher.Instance.ExitMode();
		}
        public override void OnEnteredState()
        {
            
        }
		public override void OnLeavingState(){}
		
	}

}
