/*
 * Calls PauseAnimation(false) on the shared soccer playing field and then ends immediately through
 * commandEndCallback, without waiting for any further event.
 */
using UnityEngine;

public class StopReplayRecCommand : BaseCommand
{
	public static StopReplayRecCommand Create()
	{
		return ScriptableObject.CreateInstance<StopReplayRecCommand>();
	}

	protected override void Execute_pv()
	{
		SoccerPlayingField spf = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		spf.PauseAnimation(false);


		commandEndCallback();
	}

	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
	}
}
