/*
 * Prize command that adds param.Amount money to the game info when executed.
 */
using UnityEngine;

using FootballManagement;

public class ChallengeMoneyPrizeCommand : PrizeCommand 
{
	public ChallengeMoneyPrizeCommand () : base ()
	{
	}
	
	public override void Execute ()
	{
		GameLogic.GameInfo.AddMoney (param.Amount);
	}
}
