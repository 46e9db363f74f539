using UnityEngine;

namespace FSMStates
{
	/// <summary>
	/// Training-start state: plays any queued story and training-tutorial events under a commentary
	/// camera, then runs the pending start command.
	/// </summary>
	public sealed class FSMStateTrainStart : FSMState
	{
		/// <summary>
		/// Set by the caller before entering this state; cleared after it runs so a later entry
		/// cannot execute it twice.
		/// </summary>
		public static GameCommand startCommand;
		
		int pendingEventsCount;
		
		/// <summary>
		/// Behaviour id for the commentary camera. String.GetHashCode is not stable across
		/// runtimes, so this id only matches ids hashed the same way in the same process.
		/// </summary>
		int commentaryAnimationId = "CommentaryAnimation".GetHashCode();
		
		private FSMStateTrainStart () 
			: base("train_start")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateTrainStart ();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
		}
		
		/// <summary>
		/// Method called whe the state has finished just to start.
		/// </summary>
		public override void OnEnteredState()
		{
			ShowEvents();
		}
		
		void ShowEvents()
		{
			pendingEventsCount = 0;
			
			pendingEventsCount += LifeEvents.LifeEventsManager.BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.Story);
			pendingEventsCount += LifeEvents.LifeEventsManager.BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.TrainingTutorial);
			
			// Without a main camera the commentary setup is skipped and the match starts at once,
			// even if events were begun.
			if (pendingEventsCount > 0 && Camera.main != null)
			{
				GameplayCamera.GameplayCameraManager cameraManager = GameplayComponents.Instance.GetObjectComponent<GameplayCamera.GameplayCameraManager>(StaticConf.GameComponentsID.CameraManager);
				
				cameraManager.CameraBehaviorManager.behaviorManager.SetActiveBehavior(commentaryAnimationId, Camera.main, null);
				cameraManager.CameraBehaviorManager.enabled = true;
				
				UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfTrainStart);
				
				// Unsubscribes once every begun event has completed, then starts the match.
				LifeEvents.LifeEventsManager.Instance.OnLifeEventCompleted += HandleOnLifeEventCompleted;
			}
			else
			{
				StartMatch();	
			}
		}

		void HandleOnLifeEventCompleted (LifeEvents.LifeEvent lifeEvent, LifeEvents.LifeEventChoice choice)
		{
			pendingEventsCount--;
			if (pendingEventsCount > 0)
			{
				return;
			}
			
			LifeEvents.LifeEventsManager.Instance.OnLifeEventCompleted -= HandleOnLifeEventCompleted;
			
			StartMatch();
		}
		
		void StartMatch()
		{
			if (startCommand != null)
			{
				startCommand.Execute();
				// Cleared after Execute, so a second call to StartMatch does nothing.
				startCommand = null;
			}
			
			UIController.Menu.ShowContents("NavBarContentSharedBg".GetHashCode());
		}
		
		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
		}
	}
} 
