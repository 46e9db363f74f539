/*
 * Handles a computer-played action by finishing it at once. On start or interrupt it updates the
 * active player's statistics with the outcome carried in the param, then calls the callback
 * synchronously. InitializeHandler keeps PlayersInMatch only when the gameplay registry holds it,
 * and without it the statistics step is skipped.
 */
using System;

public class ActionCPU : BaseActionHandler
{
	private Action actionCallback;
	private PlayersInMatch playersInMatch;
	
	public ActionCPU() : base(StaticConf.ActionHandlers.ActionCPU){}
	
	public static ActionCPU Create ()
	{
		return new ActionCPU();
	}
	
	public override void InitializeHandler ()
	{		
		if (GameplayComponents.Instance.Contains(StaticConf.GameComponentsID.PlayersInMatch))
		{
			this.playersInMatch = GameplayComponents.Instance.GetComponentAs<PlayersInMatch>(StaticConf.GameComponentsID.PlayersInMatch);
		}
	}
	
	public override void TerminateHandler ()
	{
		playersInMatch = null;	
	}
	
	public override void InitAction (BaseActionParam inOutParam)
	{
	}
	
	public override void StartAction (Action<BaseActionParam> actionCallback, BaseActionParam inOutParam)
	{		
		UpdateCPUStatistics(inOutParam);
		
		actionCallback(inOutParam);
	}
	
	public override void InterruptAction (Action<BaseActionParam> actionCallback, BaseActionParam inOutParam)
	{
		UpdateCPUStatistics(inOutParam);
		
		actionCallback(inOutParam);
	}
	
	private void UpdateCPUStatistics(BaseActionParam inOutParam)
	{
		// Only ActionCPUParam is accepted; any other param type fails this cast with
		// InvalidCastException.
		ActionCPUParam param = (ActionCPUParam) inOutParam;
		
		// Actions by the referee team are never counted.
		if( this.playersInMatch != null && param.teamId != MatchSimulator.StaticConf.ID.Team.referees )
		{
			this.playersInMatch.UpdateActivePlayerStatistics( param.outcomeId );
		}
	}
}
