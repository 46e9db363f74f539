/*
 * Prize command that adds the parameter's amount of gold through GameInfo.
 */
using UnityEngine;

public class SlotGoldPrizeCommand : PrizeCommand
{
	public override void Execute ()
	{
		GameLogic.GameInfo.AddGolds(param.Amount);
	}
}
