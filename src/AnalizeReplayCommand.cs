/*
 * Checks the events recorded by the ActionMonitor against two bitmasks of game events and sets
 * replayParam.replayMode to Loop on a match. It then sets the mode to Disabled before ending the
 * command.
 */
using UnityEngine;


public class AnalizeReplayCommand : BaseCommand
{
	[SerializeField]
	ReplayParam replayParam;
	
	public static new AnalizeReplayCommand Create()
	{
		return ScriptableObject.CreateInstance<AnalizeReplayCommand>();
	}
	
	protected override void Execute_pv()
	{						
		replayParam.replayMode = ReplayParam.ReplayMode.Disabled;
		
		int eventsForRealPlay = GameEventsUtils.GetFlagsByEvents(new GameEvent[]{GameEvent.Goal, GameEvent.Assist, GameEvent.Success});
		int eventsForEntertainmentPlay = GameEventsUtils.GetFlagsByEvents(new GameEvent[]{GameEvent.Goal});
		
		ActionMonitor actionMonitor = GameplayComponents.Instance.GetObjectComponent<ActionMonitor>(StaticConf.GameComponentsID.ActionMonitor);
		ActionMonitor.EventStats[] eventsStats = actionMonitor.GetRecordedStats();
		
		for(int i = 0; i < eventsStats.Length; ++i)
		{			
			// Goal is in both masks, so a Goal stat without record still sets Loop through the
			// else branch; record matters only for this first test.
			if (((int)eventsStats[i].TriggerEvent & eventsForEntertainmentPlay) > 0 && eventsStats[i].record)
			{
				replayParam.replayMode = ReplayParam.ReplayMode.Loop;
			}
			else if (((int)eventsStats[i].TriggerEvent & eventsForRealPlay) > 0)
			{
				replayParam.replayMode = ReplayParam.ReplayMode.Loop;
			}
		}
		
		replayParam.replayMode = ReplayParam.ReplayMode.Disabled;
		
		commandEndCallback();
	}

	protected override void Interrupt_pv () 
	{
		base.Interrupt_pv();
	}
}
