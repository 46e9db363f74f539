/*
 * The parameter carries a consumable id from a string hash, and the command adds the parameter's
 * amount of that consumable; other parameter types make the cast throw.
 */
using UnityEngine;

public class SlotEnergyDrinkPrizeCommandParam : PrizeCommandParam
{
	private int consumableId = "drink1".GetHashCode();
	
	public int Consumable
	{
		get
		{
			return consumableId;
		}
	}
}

public class SlotEnergyDrinkPrizeCommand : PrizeCommand
{
	public override void Execute ()
	{
		SlotEnergyDrinkPrizeCommandParam tmpParam = (SlotEnergyDrinkPrizeCommandParam)param;
		FootballManagement.ConsumableData consumable = GameLogic.GameInfo.GetConsumable(tmpParam.Consumable);
		GameLogic.GameInfo.AddConsumable(consumable, tmpParam.Amount);
	}
}
