/*
 * Plays a replay session. When replay is not Disabled, it takes the camera away from gameplay
 * control, hooks the shared touch detector and loops timeline playback. Each run goes Play, then
 * ChangeReplayCamera, then PerformTransition, then SetRandomReplayCamera, then
 * OnPlayAfterCameraReady. The timeline's OnAutoStop event then sends control either back to Play
 * or on to OnPlayFinished. The performingTransition flag keeps transitions from overlapping and
 * makes touches be ignored while one runs. The command always ends through the exit transition,
 * whose completion calls commandEndCallback.
 */
using UnityEngine;
using System;

public class StartReplayPlaybackCommand : BaseCommand
{
	[SerializeField]
	private ReplayParam replayParam;
	[NonSerialized]
	private int currentReplayCount = 0;
	[NonSerialized]
	private bool autoPlayback = false;

	[NonSerialized]
	private Action replayCameraReady = null;
	[NonSerialized]
	private Action transitionComplete = null;

	[NonSerialized]
	private bool performingTransition = false;

	public static StartReplayPlaybackCommand Create()
	{
		return ScriptableObject.CreateInstance<StartReplayPlaybackCommand>();
	}

	protected override void Execute_pv()
	{
		
		// In Disabled mode, no camera or touch setup is done and the command goes straight to the
		// exit transition.
		if (replayParam.replayMode != ReplayParam.ReplayMode.Disabled)
		{
			GameplayCamera.GameplayCameraManager gameplayCameraManager = GameplayComponents.Instance.GetObjectComponent<GameplayCamera.GameplayCameraManager>(StaticConf.GameComponentsID.CameraManager);
			gameplayCameraManager.CameraBehaviorManager.enabled = false;
			Camera.main.fieldOfView = 60f;
			Camera.main.farClipPlane = 550f;

			TouchDetector touchDetector = GameplayComponents.Instance.GetObjectComponent<TouchDetector>(StaticConf.GameComponentsID.TouchDetector);
			touchDetector.TouchCallBack = OnTouch;
			touchDetector.enabled = true;

			// Resetting the count makes the first run use the enter transition; later runs use the
			// interlude transition.
			currentReplayCount = 0;
			EnableAutoPlayback();
		}
		else
		{
			OnPlayFinished();
		}
	}

	private void EnableAutoPlayback()
	{
		// The guard keeps OnPlayAutoStop from being subscribed twice, which would fire two Play
		// calls per stop.
		if (autoPlayback == false)
		{
			autoPlayback = true;
			TimelineHandler timelineHandler = GameplayComponents.Instance.GetObjectComponent<TimelineHandler>(StaticConf.GameComponentsID.TimelineHandler);
			timelineHandler.OnAutoStop += OnPlayAutoStop;
			Play();
		}
	}

	private void DisableAutoPlayback()
	{
		if (autoPlayback == true)
		{
			autoPlayback = false;
			TimelineHandler timelineHandler = GameplayComponents.Instance.GetObjectComponent<TimelineHandler>(StaticConf.GameComponentsID.TimelineHandler);
			timelineHandler.OnAutoStop -= OnPlayAutoStop;
		}
	}

	private void ChangeReplayCamera(Action onReplayCameraReady)
	{
		// A request made during a transition is dropped, not queued, and the stored
		// replayCameraReady callback stays the earlier one.
		if (performingTransition == false)
		{
			replayCameraReady = onReplayCameraReady;
			if (currentReplayCount > 0)
			{
				PerformTransition(replayParam.interludeTransitionCommand, SetRandomReplayCamera);
			}
			else
			{
				PerformTransition(replayParam.enterTransitionCommand, SetRandomReplayCamera);
			}
		}
	}

	private void SetRandomReplayCamera()
	{
		// With an empty camera list the camera is left as it is, but playback still proceeds.
		if (replayParam.cameraCommands.Length > 0)
		{
			int random = UnityEngine.Random.Range(0, replayParam.cameraCommands.Length);
			BaseCommand replayCommand = replayParam.cameraCommands[random];
			if (replayCommand != null)
			{
				replayCommand.Execute(null);
			}
		}

		OnReplayCameraReady();
	}

	private void OnReplayCameraReady()
	{
		// This is set by ChangeReplayCamera before the transition starts, so it is assigned
		// whenever this method is reached through that path.
		replayCameraReady();
	}

	private void PerformTransition(BaseCommand transitionCommand, Action onTransitionComplete)
	{
		if (performingTransition == false)
		{
			// The flag is set before Execute, so a transition command that completes synchronously
			// still clears it in OnTransitionComplete.
			performingTransition = true;
			transitionComplete = onTransitionComplete;

			if (transitionCommand != null)
			{
				transitionCommand.Execute(OnTransitionComplete);
			}
			else
			{
				OnTransitionComplete();
			}
		}
	}

	private void OnTransitionComplete()
	{
		// The flag is cleared before the continuation runs, so that continuation is free to start
		// another transition.
		performingTransition = false;
		transitionComplete();
	}

	private void Play()
	{ 
		ChangeReplayCamera(OnPlayAfterCameraReady);
	}

	private void OnPlayAfterCameraReady()
	{
		// The count is incremented as each run starts, so after the first run it is 1.
		currentReplayCount++;
		TimelineHandler timelineHandler = GameplayComponents.Instance.GetObjectComponent<TimelineHandler>(StaticConf.GameComponentsID.TimelineHandler);
		timelineHandler.SetCurrentTime (0);
		timelineHandler.PlayStopButton();
	}

	private void OnTouch(float x, float y)
	{
		// Touches during a transition are ignored. Otherwise one touch stops the loop, releases
		// the detector and opens the timeline menu.
		if (performingTransition == false)
		{
            ReleaseTouchDetector();
            
			DisableAutoPlayback();

            TimelineHandler timelineHandler = GameplayComponents.Instance.GetObjectComponent<TimelineHandler>(StaticConf.GameComponentsID.TimelineHandler);
            timelineHandler.ShowMenu();
		}
	}
	
	/// <summary>
	/// Turns the shared touch detector off and detaches this command's callback.
	/// </summary>
	private void ReleaseTouchDetector()
	{
		TouchDetector touchDetector = GameplayComponents.Instance.GetObjectComponent<TouchDetector>(StaticConf.GameComponentsID.TouchDetector);
		touchDetector.enabled = false;
		touchDetector.TouchCallBack = null;
	}

	private void OnPlayAutoStop()
	{

		// The session ends when this is true. Example with replayCount 2: after run 1 the count is
		// 1 and play repeats, after run 2 it is 2 and play repeats, after run 3 it is 3 and 3 > 2
		// ends it. That gives replayCount+1 runs. Loop mode never ends here.
		bool loopReq =  (currentReplayCount > replayParam.replayCount && replayParam.replayMode != ReplayParam.ReplayMode.Loop);

		if (loopReq)
		{
			ReleaseTouchDetector();
			OnPlayFinished();

		}
		else
		{
			Play();
		}
	}



	private void OnPlayFinished()
	{
		DisableAutoPlayback();
		// Auto playback is unsubscribed first so no late OnAutoStop restarts play during the exit
		// transition.
		PerformTransition(replayParam.exitTransitionCommand, commandEndCallback);
	}
	
	protected override void Interrupt_pv()
	{
		// The touch detector was only hooked when replay was not Disabled, so it is only released
		// in that case.
		if (replayParam.replayMode != ReplayParam.ReplayMode.Disabled)
		{
			ReleaseTouchDetector();
		}
		base.Interrupt_pv();
	}
	
	public override void Reset ()
	{
	}
}
