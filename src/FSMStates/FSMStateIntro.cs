/*
 * Initialises the notification bar events listener on entry, then sets the loader to the
 * downloading behaviour with the splash-1 argument and loads the Loading scene.
 */
using Loader;
using UnityEngine;

namespace FSMStates
{

	public sealed class FSMStateIntro : FSMState
	{
		private FSMStateIntro() : base("intro")
		{
		}
		
		public static FSMState Create()
		{
			return new FSMStateIntro();
		}

		public override void OnEnteringState ()
		{
			GameLogic.NotificationBarEventsListener.Init();

            Loading.SetBehaviour(DownloadingBehaviour.BehaviourID, GetHashCode(), "splash-1");
            Application.LoadLevel("Loading");
		}

		public override void OnLeavingState ()
		{}
	}

}
