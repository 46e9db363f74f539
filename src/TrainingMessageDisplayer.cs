/*
 * Message displayer for training. It sets one fixed show time at construction. Once extra kicks
 * and extra time are complete, it shows a distance stamp for Success and a failure stamp for
 * failure-like events, for human events or any Success or Failure.
 */
using System.Collections.Generic;
using UIMenu;

public class TrainingMessageDisplayer : MessagesDisplayer
{
	public TrainingMessageDisplayer(UIInGameMessageManager inGameMessageManager)
	{
		float showTime = 0.8f;	// shows only the longest
		
		this.inGameMessageManager = inGameMessageManager;
		this.inGameMessageManager.SetShowTimeValue(showTime);
	}

	/// <summary>
	/// Shows the message for all events.
	/// Don't show any messages until all tasks will be completed.
	/// </summary>
	/// <param name="eventStats">Event stats.</param>
	public override void OnEvent(ActionMonitor.EventStats eventStats)
	{
		List<GameEvent> success = new List<GameEvent>()
		{ 	GameEvent.Success
		};

		List<GameEvent> failure = new List<GameEvent>()
		{
			GameEvent.Failure,
			GameEvent.OutOfPlay,
			GameEvent.Timeout,
			GameEvent.Interrupt
		};
		
		int successOrFailureFlags = GameEventsUtils.GetFlagsByEvents
		(	
			GameEvent.Success,
			GameEvent.Failure
		);

		// Nothing is shown while extra kicks or extra time are still running.
		if (!ScheduledEnhancedTraining.Instance.ExtraKicksComplete() 
			|| !ScheduledEnhancedTraining.Instance.ExtraTimeComplete())
			return;
		
		if (eventStats.PlayerType == BaseFootballGameEventsParam.TYPE_HUMAN || (successOrFailureFlags & (int)eventStats.TriggerEvent) > 0)
		{
			if (success.Contains(eventStats.TriggerEvent))
			{
				MessageWithDistance(eventStats, eventStats.TriggerEvent.ToString());
			}
			else if (failure.Contains(eventStats.TriggerEvent))
			{
				// The event is rewritten to Failure on the shared EventStats, which is also the
				// archived record. The "Failure" key then selects the failure color.
				eventStats.TriggerEvent = GameEvent.Failure;
				
				MessageWithoutDistance(eventStats, eventStats.TriggerEvent.ToString());
			}
		}
	}
}
