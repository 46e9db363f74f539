/*
 * Sets the loader to the tips behaviour with "EMPTY" as its text argument and empty strings for
 * the others, then loads the Loading scene. Leaving does nothing.
 */
using Loader;
using UnityEngine;

namespace FSMStates
{

	public sealed class FSMStateEmptyScene : FSMState
	{
		private FSMStateEmptyScene() : base("EMPTY_STATE_DEBUG_MEM")
		{
		}
		
		public static FSMState Create()
		{
			return new FSMStateEmptyScene();
		}

		public override void OnEnteringState()
		{
			Loading.SetBehaviour(TipsBehaviour.BehaviourID, GetHashCode(), string.Empty, "EMPTY",string.Empty);
            Application.LoadLevel("Loading");
		}

		public override void OnLeavingState()
		{
		}
	}

}
