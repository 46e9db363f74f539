using UnityEngine;

public class SlotMoneyPrizeCommand : PrizeCommand
{	
	/// <summary>
	/// Adds the prize amount to the player's money.
	/// </summary>
	public override void Execute ()
	{	
		// add int value of money
		GameLogic.GameInfo.AddMoney(param.Amount);
	}
}
