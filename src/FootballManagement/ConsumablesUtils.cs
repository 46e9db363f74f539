/*
 * Static lookups that map each ConsumableType to a yes/no rule: whether it is used up in one use,
 * can be equipped, can be owned only once, and wears out with time. Types not listed in a switch
 * fall to its default.
 */
using UnityEngine;

namespace FootballManagement
{
	public static class  ConsumablesUtils
	{
		/// <summary>
		/// Drink, Medikit and Ticket are single use, and unlisted types also default to single use.
		/// </summary>
		public static bool ConsumableTypeIsMonoUse(ConsumableType type)
		{
			switch (type)
			{
				case ConsumableType.Drink: return true;
				case ConsumableType.FootballShoes: return false;
				case ConsumableType.KinesioTaping: return false;
				case ConsumableType.Medikit: return true;
				case ConsumableType.ShinGuards: return false;
				case ConsumableType.Legwarmers: return false;
				case ConsumableType.ThermalShirt: return false;
				case ConsumableType.Ticket: return true;
				default: return true;
			}
		}


		/// <summary>
		/// Only FootballShoes, KinesioTaping, ShinGuards, Legwarmers and ThermalShirt return true.
		/// Unlisted types are not equippable.
		/// </summary>
		public static bool ConsumableTypeIsEquippable(ConsumableType type)
		{
			switch (type)
			{
				case ConsumableType.Drink: return false;
				case ConsumableType.FootballShoes: return true;
				case ConsumableType.KinesioTaping: return true;
				case ConsumableType.Medikit: return false;
				case ConsumableType.ShinGuards: return true;
				case ConsumableType.Legwarmers: return true;
				case ConsumableType.ThermalShirt: return true;
				case ConsumableType.Ticket: return false;
				default: return false;
			}
		}


		/// <summary>
		/// Every listed type returns false, so only types outside the list count as mono-ownable.
		/// </summary>
		public static bool ConsumableTypeIsMonoOwnable(ConsumableType type)
		{
			switch (type)
			{
				case ConsumableType.Drink: return false;
				case ConsumableType.FootballShoes: return false;
				case ConsumableType.KinesioTaping: return false;
				case ConsumableType.Medikit: return false;
				case ConsumableType.ShinGuards: return false;
				case ConsumableType.Legwarmers: return false;
				case ConsumableType.ThermalShirt: return false;
				case ConsumableType.Ticket: return false;
				default: return true;
			}
		}


		/// <summary>
		/// Legwarmers and ThermalShirt are equippable yet do not wear, while types outside the list
		/// default to wearing.
		/// </summary>
		public static bool ConsumableTypeWearsWithTime(ConsumableType type)
		{
			switch (type)
			{
				case ConsumableType.Drink: return false;
				case ConsumableType.FootballShoes: return true;
				case ConsumableType.KinesioTaping: return true;
				case ConsumableType.Medikit: return false;
				case ConsumableType.ShinGuards: return true;
				case ConsumableType.Legwarmers: return false;
				case ConsumableType.ThermalShirt: return false;
				case ConsumableType.Ticket: return false;
				default: return true;
			}
		}
	}
}
