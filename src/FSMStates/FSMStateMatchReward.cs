/*
 * Replaces all visible menu contents with the match-reward configuration and calls
 * ActivateSceneCamera with false, the opposite flag to the won-cup state. The entered and leaving
 * hooks do nothing.
 */
using UnityEngine;
using UIMenu;
using static StaticConf.Game;
using FootballManagement;

namespace FSMStates
{
    public sealed class FSMStateMatchReward : FSMStateWithCamera
	{
		private FSMStateMatchReward() : base("match_reward")
		{
            
		}
		
		public static FSMState Create()
		{
			return new FSMStateMatchReward ();
		}

        public override void OnEnteringState()
        {
            UIController.Menu.ShowContentsAndHideAll(MenuConfiguratorId.ConfMatchReward);
            ActivateSceneCamera(false);
        }

        public override void OnEnteredState()
        {}
        
        public override void OnLeavingState ()
        {}
	}

}
