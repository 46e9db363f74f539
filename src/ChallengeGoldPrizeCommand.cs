/*
 * Prize command that adds param.Amount gold to the game info when executed.
 */
using UnityEngine;

using FootballManagement;

public class ChallengeGoldPrizeCommand : PrizeCommand 
{
	public ChallengeGoldPrizeCommand():base()
	{
	}
	public override void Execute ()
	{
		GameLogic.GameInfo.AddGolds(param.Amount);
	}
}
