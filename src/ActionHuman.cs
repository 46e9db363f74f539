/*
 * Handles a human-played action that completes immediately. StartAction resets the ActionMonitor,
 * records a red or yellow card outcome as a manual event and calls the callback synchronously.
 * InterruptAction does the same without the reset. InitializeHandler must run first so the monitor
 * is available.
 */
using System;

public class ActionHuman : BaseActionHandler
{
	private Action actionCallback;
	private ActionMonitor monitor;
	
	public ActionHuman() : base(StaticConf.ActionHandlers.ActionHuman){}
	
	public static ActionHuman Create ()
	{
		return new ActionHuman();
	}
	
	public override void InitializeHandler ()
	{		
		this.monitor = GameplayComponents.Instance.GetObjectComponent<ActionMonitor>(StaticConf.GameComponentsID.ActionMonitor);
	}
	
	public override void TerminateHandler ()
	{
		this.monitor = null;
	}
	
	public override void InitAction (BaseActionParam inOutParam)
	{
	}
	
	public override void StartAction (Action<BaseActionParam> actionCallback, BaseActionParam inOutParam)
	{		
		this.monitor.Reset();
		this.RegisterFoulCard( inOutParam );
		actionCallback( inOutParam );
	}
	
	public override void InterruptAction (Action<BaseActionParam> actionCallback, BaseActionParam inOutParam)
	{
		this.RegisterFoulCard( inOutParam );
		actionCallback( inOutParam );
	}
	
	private void RegisterFoulCard(BaseActionParam inOutParam)
	{		
		// Only ActionHumanParam is accepted; any other param type fails this cast.
		ActionHumanParam param = (ActionHumanParam) inOutParam;
		
		// Outcomes other than the two card IDs register nothing.
		if( param.outcomeId == MatchSimulator.StaticConf.ID.Outcome.red_card )
		{
			ActionMonitor.EventStats eventStats = new ActionMonitor.EventStats();
			
			eventStats.TriggerEvent = GameEvent.RedCard;
			
			this.monitor.RegisterManualEventStats( eventStats );
		}
		else if( param.outcomeId == MatchSimulator.StaticConf.ID.Outcome.yellow_card )
		{
			ActionMonitor.EventStats eventStats = new ActionMonitor.EventStats();
			
			eventStats.TriggerEvent = GameEvent.YellowCard;
			
			this.monitor.RegisterManualEventStats( eventStats );
		}
	}
}
