using UnityEngine;

namespace FSMStates
{

	/// <summary>
	/// Requests an interstitial ad and then loads the Loading scene for a game mode.
	/// </summary>
	public sealed class FSMStateLoadingGameMode : FSMState
	{
		private FSMStateLoadingGameMode() : base("loading_game_mode")
		{
		}
		
		public static FSMState Create()
		{
			return new FSMStateLoadingGameMode();
		}

		public override void OnEnteringState()
		{
            InMobiWrapper.Instance.LoadInterstitial();
		}

		public override void OnEnteredState()
		{
			Application.LoadLevel("Loading");
		}

		public override void OnLeavingState()
		{
		}
	}

}
