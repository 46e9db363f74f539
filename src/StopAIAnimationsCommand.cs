/*
 * Calls PauseAnimation(false) and then StopAIAnimations on the shared soccer playing field, then
 * ends immediately without waiting for any event.
 */
using UnityEngine;

public class StopAIAnimationsCommand : BaseCommand
{
	public static StopAIAnimationsCommand Create()
	{
		return ScriptableObject.CreateInstance<StopAIAnimationsCommand>();
	}

	protected override void Execute_pv()
	{
		SoccerPlayingField spf = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		spf.PauseAnimation(false);
		spf.StopAIAnimations();
		commandEndCallback();
	}

	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
	}
}
