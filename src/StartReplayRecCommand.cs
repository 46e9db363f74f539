/*
 * Finishes as soon as it executes, calling commandEndCallback without recording anything.
 */
using UnityEngine;

public class StartReplayRecCommand : BaseCommand
{
	public static StartReplayRecCommand Create()
	{
		return ScriptableObject.CreateInstance<StartReplayRecCommand>();
	}

	protected override void Execute_pv()
	{
		commandEndCallback();
	}

	private void AddAnimationTimeline(TimelineHandler timelineHandler,params GameObject[] elems)
	{
		for( int i=0 ; i<elems.Length ; i++)
		{
			// Inactive objects are skipped. Each active one gets an AnimationTimeline wrapping its
			// SoccerPlayerAnimation, added to the handler's Timeline.
			if(elems[i].activeSelf == true)
			{
				SoccerPlayerAnimation anim = elems[i].GetComponent<SoccerPlayerAnimation>();
				timelineHandler.Timeline.Add(new AnimationTimeline(anim));
			}
		}
	}

	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
	}

	public override void Reset ()
	{
	}
}
