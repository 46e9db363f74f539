/*
 * Adds the parameter's amount of credits, or calls AddAllCredits when the amount is -1;
 * unavailable once the main player owns InfiniteCredits.
 */
using UnityEngine;
using GameLogic;

public class SlotCreditsPrizeCommand : PrizeCommand
{
	public override void Execute ()
	{
		if (param.Amount == -1)
		{
			// add infinite credits	
			GameLogic.GameInfo.AddAllCredits();
		}
		else
		{
			// Add credits amount
			GameLogic.GameInfo.AddCredits(param.Amount);		
		}
	}

	public override bool Available()
	{
		return !FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.HasItem(StaticConf.Management.PlayerItemsIds.InfiniteCredits);
	}
}
