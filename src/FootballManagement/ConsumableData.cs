/*
 * Holds one consumable's catalog data in a ConsumableDataInfo struct and exposes it mostly through
 * read-only properties. ID, HashCode and Name can also be set. MoneyPrice is worked out on each
 * read from the price type: a stored amount, a level curve from PlayerItemsUtils, or a share of
 * the main player's contract match money. Name and ApplyData set the dirty flag inherited from the
 * base type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace FootballManagement
{
	public class ConsumableData: IItemHash
	{
		public enum ItemPriceType
		{
			Fixed = 1,
			ProgressiveByLevel = 2,
			ByMatchMoney = 3
		}

		/// <summary>
		/// Plain value record copied into the class. priceType decides which of moneyPrice and
		/// moneyPriceMatchSalaryPercentage MoneyPrice reads.
		/// </summary>
		public struct ConsumableDataInfo
		{
			public string id;
			public string name;

			public ConsumableType type;
			public int level;
			
			public ItemPriceType priceType;
			public int moneyPrice;
			public float moneyPriceMatchSalaryPercentage;
			public int goldPrice;
			public MoneyAndGoldPriceMode priceMode;

			public int numUses;
			public FootballSkillsData skillsMods;
			public int efficacy;
			public SoccerShoesStyle style;
			public IList<Color> colors;
			public int purchaseTime;
			public int skipTimeGoldPrice;
		}
		
		ConsumableDataInfo info;
		private int _HashCode;
		
		
		/// <summary>
		/// The id must be non-null, since its string hash is taken here. Later ID writes leave
		/// HashCode unchanged.
		/// </summary>
		public ConsumableData(ConsumableDataInfo init)
		{
			info = init;
			_HashCode = info.id.GetHashCode();
		}
		
		public override string ID
		{
			get { return info.id; }
			set { info.id = value; }
		}

		public override int HashCode
		{
			get { return _HashCode; }
			set { _HashCode = value; }
		}
		
		public string Name
		{
			get { return info.name; }
			set
			{
				info.name = value;
				dirty = true;
			}
		}

		public ConsumableType Type
		{
			get
			{
				return info.type;
			}
		}
		
		public ItemPriceType PriceType
		{
			get
			{
				return info.priceType;
			}
		}

		/// <summary> Precio de compra en el mercado. Si el tipo de precio es por match salary, se calcula en este momento. </summary>
		public int MoneyPrice
		{
			get
			{
				if (info.priceType == ItemPriceType.Fixed)
					return info.moneyPrice;
				
				else if (info.priceType == ItemPriceType.ProgressiveByLevel)
				{
					// Only these five types have a curve, all at 10 levels with factor -1.
					// FootballShoes at level 5 traces to about 31,927, and any other type costs 0.
					switch (info.type)
					{
						case ConsumableType.FootballShoes: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(15f, Level, 10, -1);
						case ConsumableType.KinesioTaping: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(5f, Level, 10, -1);
						case ConsumableType.ShinGuards: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(5f, Level, 10, -1);
						case ConsumableType.Legwarmers: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(5f, Level, 10, -1);
						case ConsumableType.ThermalShirt: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(5f, Level, 10, -1);
						default: return 0;
					}
				}

				else
				{
					// Every price type other than Fixed and ProgressiveByLevel lands here. With a
					// signed contract whose matchMoney is 1000 and a percentage of 0.25, the price
					// is 250. With no contract, the stored moneyPrice is used.
					if (ManagementDataManager.GetInstance().MainPlayer.SignedClubContract != null)
						return Mathf.RoundToInt(ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.Data.matchMoney * info.moneyPriceMatchSalaryPercentage);
					else
						return info.moneyPrice;
				}
			}
		}
		
		public int Level
		{
			get { return info.level; }
		}

		public int GoldPrice
		{
			get { return info.goldPrice; }
		}

		public MoneyAndGoldPriceMode PriceMode
		{
			get { return info.priceMode; }
		}

		/// <summary> Numero de usos que puede tener este objeto, ej: para una lata de cerveza monouso o para un pack de cerveza en cajas de 6 monouso tambien. </summary>
		public int NumUses
		{
			get { return info.numUses; }
		}

		/// <summary>
		/// Only positive mods count, so an item whose mods are all zero or negative reports false.
		/// </summary>
		public bool HasAnySkillMod
		{
			get { return info.skillsMods.control>0 || info.skillsMods.endurance>0 || info.skillsMods.power>0 || info.skillsMods.technique>0 || info.skillsMods.vision>0; }
		}
		
		public FootballSkillsData SkillsMods
		{
			get { return info.skillsMods; }
		}

		public int Efficacy
		{
			get { return info.efficacy; }
		}
		
		public SoccerShoesStyle style
		{
			get { return info.style; }
		}

		public List<UnityEngine.Color> Colors
		{
			// Returns a fresh copy, so callers cannot alter the stored list. A null colors list
			// makes the copy throw.
			get{ return new List<UnityEngine.Color>(info.colors); }
		}
		
		public int PurchaseTime
		{
			get { return info.purchaseTime; }
		}

		public int SkipTimeGoldPrice
		{
			get { return info.skipTimeGoldPrice; }
		}
		
		public void ApplyData(ConsumableDataInfo newInfo)
		{
			info = newInfo;
			dirty = true;
		}
		
		
	}
}
