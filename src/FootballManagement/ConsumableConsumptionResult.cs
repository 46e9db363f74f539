/*
 * Outcomes of using a consumable, numbered from 1 so zero is unnamed.
 */
namespace FootballManagement
{
	public enum ConsumableConsumptionResult
	{
		DontOwnIt = 1,
		DontHaveAnyEquipped,
		UsedStillUsable,
		UsedAndUnconsumable,
		UsedAndDestroyed,
		UsedAndDestroyedButStillHaveSome,
		ReducedNumberStillHaveSome,
		ReducedNumberNoneLeft,
	}
}
