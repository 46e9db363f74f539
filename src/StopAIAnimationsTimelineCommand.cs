/*
 * Calls StopAIAnimationsTimeline on the shared soccer playing field and ends in the same call, so
 * the command completes synchronously without waiting on the field.
 */
using UnityEngine;

public class StopAIAnimationsTimelineCommand : BaseCommand
{
	public static StopAIAnimationsTimelineCommand Create()
	{
		return ScriptableObject.CreateInstance<StopAIAnimationsTimelineCommand>();
	}

	protected override void Execute_pv()
	{
		SoccerPlayingField spf = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		spf.StopAIAnimationsTimeline();
		commandEndCallback();
	}

	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
	}
}
