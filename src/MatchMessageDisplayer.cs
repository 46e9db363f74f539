using MathUtility;
using UIMenu;

/// <summary>
/// Shows the distance only for the player receives.
/// Shows messages for the kick and tackle and it has higher priority than distance for the player receive. 
/// Doesn't show anything for the rest events.
/// </summary>
public class MatchMessageDisplayer : MessagesDisplayer
{
	public MatchMessageDisplayer(UIInGameMessageManager inGameMessageManager)
	{
		this.inGameMessageManager = inGameMessageManager;
	}

	public override void OnEvent(ActionMonitor.EventStats eventStats)
	{
		float interuptedAnimationTime	= 0.5f;	// will not disturb music sequence on animation interupt
		
		float kickAnimationTime 		= 0.5f;

		float highestTime				= 0.8f;

		int distanceFlags = GameEventsUtils.GetFlagsByEvents(
			GameEvent.Receive, 
			GameEvent.ReceiveStop
		);
		
		int kickFlags = GameEventsUtils.GetFlagsByEvents(
			GameEvent.Tackle
		);

		int messageFlags = GameEventsUtils.GetFlagsByEvents(
			GameEvent.Goal,	
			GameEvent.Assist,
			GameEvent.Receive,
			GameEvent.ReceiveStop
		);
		
		int interupedFlags = GameEventsUtils.GetFlagsByEvents(
			GameEvent.Tackle,
			GameEvent.YellowCard,
			GameEvent.RedCard,
			GameEvent.Injury,
			GameEvent.Dribbling,
			GameEvent.Intercept
		);
		
		int foulFlags = GameEventsUtils.GetFlagsByEvents(
			GameEvent.YellowCard,
			GameEvent.RedCard,
			GameEvent.Injury
		);

		// Events of other player types are shown only for yellow cards, red cards and injuries.
		if (eventStats.PlayerType != 2 && (foulFlags & (int)eventStats.TriggerEvent) <= 0)
		{
			return;
		}

		// The show time may be set up to three times; the last call before the message wins.
		inGameMessageManager.SetShowTimeValue(interuptedAnimationTime);

		if((distanceFlags & (int)eventStats.TriggerEvent) > 0)
		{
			inGameMessageManager.SetShowTimeValue(highestTime);
		}
		else if((kickFlags & (int)eventStats.TriggerEvent) > 0)
		{
			inGameMessageManager.SetShowTimeValue(kickAnimationTime);
		}

		
		if((messageFlags & (int)eventStats.TriggerEvent) > 0)
		{
			// Overrides the 0.8 s set for receives, so goals, assists and receives all show for
			// 0.5 s.
			inGameMessageManager.SetShowTimeValue(interuptedAnimationTime);
			
			MessageWithDistance(eventStats, eventStats.TriggerEvent.ToString());
		}
		else if((interupedFlags & (int)eventStats.TriggerEvent) > 0)
		{
			inGameMessageManager.SetShowTimeValue(kickAnimationTime);
			
			MessageWithoutDistance(eventStats, eventStats.TriggerEvent.ToString());
		}
	}
}
