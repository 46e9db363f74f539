/*
 * Consumable categories numbered 1 to 8, leaving zero without a name.
 */
namespace FootballManagement
{
	public enum ConsumableType
	{
		Drink = 1,
		Medikit,
		FootballShoes,
		KinesioTaping,
		ShinGuards,
		Legwarmers,
		ThermalShirt,
		Ticket
	}
}
