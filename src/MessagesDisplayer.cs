/*
 * Base for the in-game message displayers. Subclasses choose in OnEvent which EventStats to show
 * and call MessageWithDistance or MessageWithoutDistance, which build the text and pass it to
 * Message. Message picks a failure or success color from the animation key and shows the stamp. It
 * also holds a lock under MESSAGE_DISPLAYER_ID until the message manager reports that all
 * animations finished.
 */
using MathUtility;
using UIMenu;

public abstract class MessagesDisplayer
{
	public static int MESSAGE_DISPLAYER_ID = "messagedisplayer".GetHashCode();
	protected UIInGameMessageManager inGameMessageManager;
	
	public abstract void OnEvent(ActionMonitor.EventStats eventStats);
	
	~MessagesDisplayer()
	{
		inGameMessageManager.OnAllMessageAnimationFinished = null;
	}

	public void MessageWithDistance(ActionMonitor.EventStats eventStats)
	{
		MessageWithDistance(eventStats, string.Empty);
	}
	
	public void MessageWithDistance(ActionMonitor.EventStats eventStats , string messageAnimKey)
	{
		// The label is the trigger event's name and the value is the rounded distance plus "m".
		// Each season or career record then adds its own uppercase stamp marked as a record.
		float distance 	= MathUtility.MathUtility.RoundTo(eventStats.ShootDistance, 1);
		
		string message	= string.Empty;

		string info 	= eventStats.TriggerEvent.ToString();
		string val 		= (distance + "m");
		
		Message(info, val, messageAnimKey, false);
		
		if (eventStats.record)
		{
			if(eventStats.seasonRecord)
			{
				message = ("season record " + val).ToUpper();
				
				Message(message, string.Empty, messageAnimKey, true);
			}
			
			if(eventStats.careerRecord)
			{
				message = ("career record " + val).ToUpper();
				
				Message(message, string.Empty, messageAnimKey, true);
			}
		}
	}

	public void MessageWithoutDistance(ActionMonitor.EventStats eventStats)
	{
		MessageWithoutDistance(eventStats, string.Empty);
	}

	public void MessageWithoutDistance(ActionMonitor.EventStats eventStats , string messageAnimKey)
	{
		string info = eventStats.TriggerEvent.ToString();
		
		Message(info, string.Empty, messageAnimKey, eventStats.careerRecord || eventStats.seasonRecord );
	}
	
	public void Message(string info, string val, string messageAnimKey, bool isRecord)
	{
		// The callback is set again on every message, so the unlock follows the most recent
		// message call.
		inGameMessageManager.OnAllMessageAnimationFinished = OnAllMessageAnimFinished;
		LockComponents.Instance.Lock( MESSAGE_DISPLAYER_ID );
		
		if(messageAnimKey == "Failure" || messageAnimKey == "Foul")
		{
			inGameMessageManager.SetColors(StaticConf.Game.UIColorPreset.stampFailureColor);
		}
		else
		{
			inGameMessageManager.SetColors(StaticConf.Game.UIColorPreset.stampSuccessColor);
		}
		
		inGameMessageManager.ShowMessage(info, val, messageAnimKey, isRecord);
	}
	
	private void OnAllMessageAnimFinished()
	{
		LockComponents.Instance.Unlock( MESSAGE_DISPLAYER_ID );
	}
}
