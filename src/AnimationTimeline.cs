/*
 * Replays an animation by handing the latest fixed-step time to its SoccerPlayerAnimation whenever
 * the replay status selects reading; recording adds nothing.
 */
using UnityEngine;

public class AnimationTimeline: IReplayable
{
	private SoccerPlayerAnimation target;
	private float currentTime;

	public AnimationTimeline(SoccerPlayerAnimation iTarget)
	{
		target = iTarget;
	}

	~AnimationTimeline()
	{
		target = null;
	}

	protected override void Read_Internal ()				
	{
		target.SetTimeline(currentTime);
	}
	
	protected override void FixedUpdate_Internal(float iCurrentTime)
	{
		currentTime = iCurrentTime;
	}

}
