/*
 * Starts each available, enabled tutorial life event named in eventId and ends the command once as
 * many OnLifeEventCompleted notifications have arrived. With pauseTimescale set, each started
 * event pauses slow motion, and a single Resume follows the last completion. If the tutorial
 * extractor is missing or no event can start, the command ends at once.
 */
using UnityEngine;
using LifeEvents;

public class BeginEventCommand : BaseCommand
{	
	public static new BeginEventCommand Create()
	{
		return ScriptableObject.CreateInstance<BeginEventCommand>();
	}
	
	[SerializeField]
	private string[] eventId;
	
	[SerializeField]
	private bool pauseTimescale;
	
	private int pendingEvents;
	
	protected override void Execute_pv()
	{
		enabled = false;
		pendingEvents = 0;
		if (LifeEventsManager.Instance.ExtractorExists(StaticConf.LifeEvents.ExtractorId.ActionTutorial))
		{
			for(int i =0; i < eventId.Length; i++)
			{
				LifeEvent lifeEvent = LifeEventsManager.Instance.GetEventById(StaticConf.LifeEvents.ExtractorId.ActionTutorial,eventId[i]);
				if (lifeEvent != null && lifeEvent.enabled)
				{
					enabled = true;
					if (lifeEvent.IsAvailable())
					{
						if(pauseTimescale)
						{
							//Pausa mientras se consuma la vida y los eventos
							SlowMotionManager.GetInstance.Pause();
						}
						
						pendingEvents++;				
						LifeEventsManager.Instance.BeginEvent(lifeEvent);
					}
				}
			}
		}
		
		if( pendingEvents > 0 )
		{
			LifeEventsManager.Instance.OnLifeEventCompleted += HandleOnLifeEventCompleted;
		}
		else
		{
			AllEventsComplete();
		}
	}

	void HandleOnLifeEventCompleted (LifeEvent lifeEvent, LifeEventChoice choice)
	{
		// The handler does not check which event completed, so any completion counts toward
		// pendingEvents.
		if ( --pendingEvents <= 0 )
		{
			LifeEventsManager.Instance.OnLifeEventCompleted -= HandleOnLifeEventCompleted;
			if(pauseTimescale)
			{
				//Se reanuda despues de consumir la vida y el evento
				SlowMotionManager.GetInstance.Resume();
			}
			AllEventsComplete();
		}
	}
	private void AllEventsComplete()
	{
		commandEndCallback();
	}
}
