/*
 * Updates both teams' momentum each time the match simulator reports a finished action. Init must
 * be called first: it loads the momentum table from a resource and subscribes HandleOnMonitorEvent
 * to the action monitor, which keeps the latest human-player event. Each OnNext where the director
 * is not waiting for an actor and the response has an active player records the team data, outcome
 * and phase. When the active player's flags carry bit 4, ActionFinished looks up the amount for
 * that phase and outcome, applies it through MomentumTable.ModifyMomentum and clears the recorded
 * state. A goal scored while this team's momentum is positive then brings both teams to zero.
 */
using System;

public class MomentumEvaluator : IObserver<MatchSimulator.Simulator>
{

	private ActionMonitor actionMonitor;
	private MomentumTable momentumTable;
	private int currentOutcome;
	private int currentPhaseId;
	/// <summary>
	/// Last trigger event from a human player; GameEvent.Unknown means none has been seen since the
	/// last finished action.
	/// </summary>
	private GameEvent currentGameEvent;
	private SimulatorTeamData myTeamData;
	private SimulatorTeamData adversaryTeamData;

	~MomentumEvaluator()
	{
		actionMonitor.OnEvent -= new Action<ActionMonitor.EventStats>(HandleOnMonitorEvent);
		actionMonitor = null;
		myTeamData = null;
		adversaryTeamData = null;
		momentumTable = null;
	}

	public void Init(MatchSimulator.Simulator simulator)
	{
		//table init
		momentumTable = new MomentumTable("MatchSimulator/momentum");

		//action monitor init
		actionMonitor = GameplayComponents.Instance.GetObjectComponent<ActionMonitor>(StaticConf.GameComponentsID.ActionMonitor);
		//subscription to action monitor event
		actionMonitor.OnEvent += new Action<ActionMonitor.EventStats>(HandleOnMonitorEvent);

		currentGameEvent = GameEvent.Unknown;
		currentOutcome = -1;
	}

	private void HandleOnMonitorEvent(ActionMonitor.EventStats eventStats)
	{
		// Events from non-human players are ignored, and each human event overwrites the one
		// before, so only the latest before the action finishes counts.
		if (eventStats.PlayerType == BaseFootballGameEventsParam.TYPE_HUMAN)
		{
			currentGameEvent = eventStats.TriggerEvent;
		}
	}


	void IObserver<MatchSimulator.Simulator>.OnNext(MatchSimulator.Simulator simulator)
	{
		if (simulator.DirectorStatus == MatchSimulator.DirectorInternalStatus.NoWaitingActor)
		{
			SoccerRequestData request = (SoccerRequestData)simulator.SimulationData.RequestData;
			SoccerResponseData response = (SoccerResponseData)simulator.SimulationData.ResponseData;
			if (response.ActivePlayer != null)
			{
				myTeamData = request.MyTeam;
				adversaryTeamData = request.AdversaryTeam;
				currentOutcome = response.OutcomeId;
				currentPhaseId = request.PhaseId;
				// Bit 4 of the active player's flags marks the action as finished; the same value
				// 4 is the flag mask passed to the table lookup in ActionFinished.
				if ((response.ActivePlayer.Flags & 4) > 0)
				{
					ActionFinished();
					// ActionFinished sets currentOutcome to -1, so it is restored here for the
					// goal check below.
					currentOutcome = response.OutcomeId;
				}

				if (currentOutcome == MatchSimulator.StaticConf.ID.Outcome.goal && myTeamData.Momentum > 0)
				{
					ResetMomentum();
				}
			}
		}
	}

	private void ResetMomentum()
	{
		// ModifyMomentum with -1 on a positive value zeroes it, e.g. my team 3 and adversary -3
		// both become 0.
		if (currentOutcome == MatchSimulator.StaticConf.ID.Outcome.goal && myTeamData.Momentum > 0)
		{
			MomentumTable.ModifyMomentum(-1, ref myTeamData.Momentum, ref adversaryTeamData.Momentum);
		}
	}

	private void ActionFinished()
	{
		// if the active player already have been touched the momentum will be different
		if (currentGameEvent == GameEvent.Receive)
		{
			// If a human received the ball, a no_effect or change_possession outcome is scored as
			// advance_pitch.
			if ((currentOutcome == MatchSimulator.StaticConf.ID.Outcome.no_effect) || (currentOutcome == MatchSimulator.StaticConf.ID.Outcome.change_possession))
			{
				currentOutcome = MatchSimulator.StaticConf.ID.Outcome.advance_pitch;
			}
		}

		int momentum = momentumTable.GetMomentum(currentPhaseId, currentOutcome, 4);
		MomentumTable.ModifyMomentum(momentum, ref myTeamData.Momentum, ref adversaryTeamData.Momentum);

		// reset all the variables
		currentGameEvent = GameEvent.Unknown;
		currentOutcome = -1;
        currentPhaseId = -1;
	}

	void IObserver<MatchSimulator.Simulator>.OnCompleted()
	{

	}

	void IObserver<MatchSimulator.Simulator>.OnError(Exception e)
	{

	}
}
