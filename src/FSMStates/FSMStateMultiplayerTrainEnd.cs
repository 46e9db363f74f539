/*
 * After a multiplayer training session, shows only the shared navigation bar background, then asks
 * the running mode's data whether the player may leave. OnEnd runs first. If CanExit is false, the
 * data's retry hook and retryCommand run; otherwise its exit hook and quitCommand run.
 */
using FootballManagement;
using GameModes;

namespace FSMStates
{
	public sealed class FSMStateMultiplayerTrainEnd : FSMState
	{
		private FSMStateMultiplayerTrainEnd() : base("multiplayerTraining_end")
		{
		}
		
		public static FSMState Create()
		{
			return new FSMStateMultiplayerTrainEnd();
		}

        public override void OnEnteringState()
        {
            UIController.Menu.ShowContentsAndHideAll(new int[] { "NavBarContentSharedBg".GetHashCode() });
        }
        public override void OnEnteredState()
        {
            MultiplayerTrainBasedGameModeData data = ZenmeLorGameModeLauncher.Instance.GetData<MultiplayerTrainBasedGameModeData>(ZenmeLorGameModeLauncher.Instance.RunningGameMode);
            data.OnEnd();
            if(!data.CanExit())
            {
                data.OnRetry();
                data.retryCommand.Execute();
            }
            else
            {
                data.OnExit();
                data.quitCommand.Execute();
            }
        }
		public override void OnLeavingState(){}
		
	}

}
