/*
 * The parameter carries a consumable id from a string hash, and the command adds the parameter's
 * amount of that consumable; other parameter types make the cast throw.
 */
using UnityEngine;

public class SlotIceSpryPrizeCommandParam : PrizeCommandParam
{
	private int consumableId = "iceSpray".GetHashCode();
	
	public int Consumable
	{
		get
		{
			return consumableId;
		}
	}
}

public class SlotIceSpryPrizeCommand : PrizeCommand
{
	public override void Execute ()
	{
		SlotIceSpryPrizeCommandParam tmpParam = (SlotIceSpryPrizeCommandParam)param;
		FootballManagement.ConsumableData consumable = GameLogic.GameInfo.GetConsumable(tmpParam.Consumable);
		GameLogic.GameInfo.AddConsumable(consumable, tmpParam.Amount);
	}
}
