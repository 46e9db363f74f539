/*
 * Leaves match commentary. If the story extractor returns events, they begin and the match ends
 * once an event completes; otherwise it ends at once. Ending moves to check_competition_won when
 * that state reports a won competition, and to match_reward otherwise.
 */
using LifeEvents;

public class MatchCommentaryExitCommand : GameCommand
{
	public MatchCommentaryExitCommand()
	{
	}

	public override void Execute ()
	{
		ShowEvents();
	}
	
	void ShowEvents()
	{
		LifeEvent[] leList = null;
		if(LifeEventsManager.Instance.ExtractEventFrom( StaticConf.LifeEvents.ExtractorId.Story, out leList ) == StaticConf.LifeEvents.ExtractorReturnValue.Ok )
		{
			// The handler is attached before BeginEvents and detached on its first call, so only
			// one completion leads to EndMatch.
			LifeEventsManager.Instance.OnLifeEventCompleted += HandleOnLifeEventCompleted;
			LifeEventsManager.Instance.BeginEvents( leList );
		}
		else
		{
			EndMatch();
		}
	}
	
	void HandleOnLifeEventCompleted (LifeEvent lifeEvent, LifeEventChoice choice)
	{
		LifeEventsManager.Instance.OnLifeEventCompleted -= HandleOnLifeEventCompleted;
		EndMatch();
	}
	
	void EndMatch()
	{	
		FSMStates.FSMStateCheckCompetitionWon stateCheckCompetitionWon = (FSMStates.FSMStateCheckCompetitionWon)FSM.Instance.System.GetStateByStateID( "check_competition_won" );
	
		if(stateCheckCompetitionWon.HasWonCompetition )
		{
			FSM.Instance.ChangeState("check_competition_won");
		}
		else
		{
			FSM.Instance.ChangeState("match_reward");
		}

	}

	~MatchCommentaryExitCommand()
	{
	}
}
