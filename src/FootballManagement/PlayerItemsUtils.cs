/*
 * Static item helpers. They give a level-based price curve used by PlayerItemData and
 * ConsumableData, plus per-ItemType yes/no rules for equipping, wear over time, single use and
 * single ownership.
 */
using System.Linq;
using UnityEngine;

namespace FootballManagement
{
	public static class  PlayerItemsUtils
	{
		/// <summary> Calcula el precio dependiendo del nivel con unas constantes de dificultad.
		/// Si lowLevelsGrowthFactor es >0 los niveles bajos se multiplican por un número entre 1 y 1 + lowLevelsGrowthFactor dependiendo de la proximidad del nivel a 0.
		///    Si no, su valor absoluto se usa como multiplicador del nivel. </summary>
		public static int ProgressiveMoneyPriceByLevel( float typeMoneyFactor, int level, int numLevels, float lowLevelsGrowthFactor = 0)
		{
			float normalizedLevel = level / (float)numLevels;

			// Scales the level onto a 0-10 index. The 0.1 added before flooring keeps float error
			// such as 2.9999 from losing an index. With numLevels 10 the index equals the level;
			// with 4, level 2 maps to 5.
			int indexLevel = Mathf.FloorToInt( normalizedLevel * 10 + 0.1f );
			int s= 0;
			// s follows s = 2s + i. Indices 1 to 5 give 1, 4, 11, 26 and 57, and index 10 gives
			// 2036. Index 0 gives 0, and so a price of 0.
			for (int i = 1; i <= indexLevel; i++) s = s*2 + i;

			float lowLevelsGrowth;
			float levelMultiplier;
			// A positive factor makes levelDiv exactly 1 for any index above 0. A zero or negative
			// factor uses its absolute value as a multiplier per index, so the default 0 makes
			// levelDiv 0 and the price 0.
			if (lowLevelsGrowthFactor > 0)
			{
				lowLevelsGrowth = lowLevelsGrowthFactor;
				levelMultiplier = indexLevel > 0 ? 10f/indexLevel : 10f;
			}
			else
			{
				lowLevelsGrowth = 0;
				levelMultiplier = -lowLevelsGrowthFactor;
			}
			float levelDiv = indexLevel * levelMultiplier * 0.1f;
			// The boost shrinks with the index and is gone from index 10 up. With factor 0.5,
			// index 0 gives 1.5 and index 5 gives 1.25.
			float lowLevelMul = 1 + (1 - Mathf.Min(1, indexLevel*0.1f) ) * lowLevelsGrowth;
			
			// Example with factor -1, typeMoneyFactor 15 and level 5 of 10: s is 57, levelDiv 0.5
			// and the boost 1, so 300000*15*57*0.5/4017 rounds to 31,927.
			int moneyPrice = Mathf.RoundToInt( 300000 * typeMoneyFactor * s * levelDiv * lowLevelMul / 4017f );

			return moneyPrice;
		}


		public static bool ItemTypeIsEquippable(ItemType type)
		{
			switch (type)
			{
				case ItemType.Drink: return false;
				case ItemType.FootballShoes: return true;
				case ItemType.KinesioTaping: return true;
				case ItemType.Medikit: return false;
				case ItemType.ShinGuards: return true;
				case ItemType.Legwarmers: return true;
				case ItemType.ThermalShirt: return true;
				case ItemType.Ticket: return false;
				case ItemType.Accessory: return false;
				case ItemType.House: return false;
				case ItemType.Boat: return false;
				case ItemType.Car: return false;
				case ItemType.Watch: return false;
				case ItemType.Jet: return false;
				case ItemType.Feature: return false;
				default: return false;
			}
		}

		public static bool ItemTypeWearsWithTime(ItemType type)
		{
			switch (type)
			{
				case ItemType.Drink: return false;
				case ItemType.FootballShoes: return true;
				case ItemType.KinesioTaping: return true;
				case ItemType.Medikit: return false;
				case ItemType.ShinGuards: return true;
				case ItemType.Legwarmers: return false;
				case ItemType.ThermalShirt: return false;
				case ItemType.Ticket: return false;
				case ItemType.Accessory: return false;
				case ItemType.House: return false;
				case ItemType.Boat: return false;
				case ItemType.Car: return false;
				case ItemType.Watch: return false;
				case ItemType.Jet: return false;
				case ItemType.Feature: return false;
				default: return true;
			}
		}

		public static bool ItemTypeIsMonoUse(ItemType type)
		{
			switch (type)
			{
				case ItemType.Drink: return true;
				case ItemType.FootballShoes: return false;
				case ItemType.KinesioTaping: return false;
				case ItemType.Medikit: return true;
				case ItemType.ShinGuards: return false;
				case ItemType.Legwarmers: return false;
				case ItemType.ThermalShirt: return false;
				case ItemType.Ticket: return true;
				default: return true;
			}
		}


		public static bool ItemTypeIsMonoOwnable(ItemType type)
		{
			switch (type)
			{
				case ItemType.Drink: return false;
				case ItemType.FootballShoes: return false;
				case ItemType.KinesioTaping: return false;
				case ItemType.Medikit: return false;
				case ItemType.ShinGuards: return false;
				case ItemType.Legwarmers: return false;
				case ItemType.ThermalShirt: return false;
				case ItemType.Ticket: return false;
				default: return true;
			}
		}
	}
}
