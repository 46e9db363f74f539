/*
 * Calls StopAI on the shared soccer playing field and then ends immediately through
 * commandEndCallback, with no waiting and no interrupt handling of its own.
 */
using UnityEngine;

public class StopAICommand : BaseCommand
{
	public static StopAICommand Create()
	{
		return ScriptableObject.CreateInstance<StopAICommand>();
	}

	protected override void Execute_pv()
	{
		SoccerPlayingField spf = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		spf.StopAI();
		commandEndCallback();
	}

	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
	}
}
