/*
 * Describes one kind of item the player can buy, held in a PlayerItemDataInfo struct and exposed
 * mostly as read-only properties. MoneyPrice is worked out on each read from the price type: the
 * stored amount, a per-type level curve from PlayerItemsUtils, or a share of the main player's
 * contract match money. The lock state is the one part that changes through the class. The Locked
 * setter marks the object dirty and raises OnItemUnlocked when an item goes from locked to
 * unlocked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
	/// <summary> Datos de un tipo de objerto de los que el jugador posee. Es una buena clase a la que asociarle FootballSkillsData para saber cómo mejore a los jugadores. </summary>
	public class PlayerItemData : IItemHash
	{
		public enum ItemPriceType
		{
			Fixed = 1,
			ProgressiveByLevel = 2,
			ByMatchMoney = 3
		}

		public enum PlayerItemChangeType
		{
			Unlocked = 1
		}

		public struct PlayerItemDataInfo
		{
			public ItemType type;
			public string id;
			public string name;
			public int moneyPrice;
			public float moneyPriceMatchSalaryPercentage;
			public int goldPrice;
			public int unlockLevel;
			public int unlockMoneyPrice;
			public int unlockGoldPrice;
			public bool locked;
			public MoneyAndGoldPriceMode priceMode;
			public MoneyAndGoldPriceMode unlockPriceMode;

			public FootballSkillsData skillsMods;
			public int energyRestore;
			public int lifestyle;
			public string iconSprite; //!< Nombre del sprite del icono.
			public int level;
			public int purchaseTime; //!< Segundos que dura la compra del objeto. Si es 0 es que es instantaneo!
			public int skipTimeGoldPrice; //!< Precio en coins de pasar el tiempo de compra.
			
			public ItemPriceType priceType;

			public bool equippable;
			public int numUses;
			
			public int efficacy;
			public SoccerShoesStyle style;
			public IList<Color> colors;
		}

		private PlayerItemDataInfo info;
		private int _HashCode;

		/// <summary>
		/// The id must be non-null. HashCode is its string hash and is not refreshed by later ID
		/// writes.
		/// </summary>
		public PlayerItemData(PlayerItemDataInfo init)
		{
			info = init;
			_HashCode = info.id.GetHashCode();
		}

		/// <summary>
		/// Receives the item's HashCode. Only the Locked setter raises it, on a change from locked
		/// to unlocked.
		/// </summary>
		public event System.Action<int> OnItemUnlocked;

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

		public ItemType Type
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

		public string Name
		{
			get
			{
				return info.name;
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
					// House, Boat and Jet use the positive 0.5 factor, so only the reached level
					// index and a low-level boost shape their price. Boat and Jet spread over 4
					// levels, so level 2 already maps to index 5. House at level 5 of 10 traces to
					// about 159,634. Types without a case cost 0.
					switch (info.type)
					{
						case ItemType.House:  return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(30f, Level, 10, 0.5f);
						case ItemType.Car: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(5f, Level, 10, 0.5f);
						case ItemType.Boat: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(30f, Level, 4, 0.5f);
						case ItemType.Accessory: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(1f, Level, 10, -1);
						case ItemType.Watch: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(5f, Level, 10, -1);
						case ItemType.Jet: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(30f, Level, 4, 0.5f);
						case ItemType.FootballShoes: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(15f, Level, 10, -1);
						case ItemType.KinesioTaping: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(5f, Level, 10, -1);
						case ItemType.ShinGuards: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(5f, Level, 10, -1);
						case ItemType.Legwarmers: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(5f, Level, 10, -1);
						case ItemType.ThermalShirt: return PlayerItemsUtils.ProgressiveMoneyPriceByLevel(5f, Level, 10, -1);
						default: return 0;
					}
				}

				else
				{
					// Reached by ByMatchMoney and by any other unhandled price type. Without a
					// signed contract, the stored moneyPrice is returned.
					if (ManagementDataManager.GetInstance().MainPlayer.SignedClubContract != null)
						return Mathf.RoundToInt(ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.Data.matchMoney * info.moneyPriceMatchSalaryPercentage);
					else
						return info.moneyPrice;
				}
			}
		}
		
		public int GoldPrice
		{
			get
			{
				return info.goldPrice;
			}
		}
		
		public MoneyAndGoldPriceMode PriceMode
		{
			get
			{
				return info.priceMode;
			}
		}
		
		/// <summary> Nivel en el que se desbloquea. </summary>
		public int UnlockLevel
		{
			get
			{
				return info.unlockLevel;
			}
		}
		
		public int UnlockMoneyPrice
		{
			get
			{
				return info.unlockMoneyPrice;
			}
		}
		
		public int UnlockGoldPrice
		{
			get
			{
				return info.unlockGoldPrice;
			}
		}
		
		public MoneyAndGoldPriceMode UnlockPriceMode
		{
			get
			{
				return info.unlockPriceMode;
			}
		}
		
		/// <summary>
		/// Derived from unlockLevel, not from the locked flag, so it stays true after the item is
		/// unlocked.
		/// </summary>
		public bool OriginallyLocked
		{
			get
			{
				return info.unlockLevel > 0;
			}
		}
		
		public bool Locked
		{
			get
			{
				return info.locked;
			}
			set
			{
				// Writing the current value does nothing: no dirty flag and no event.
				if (value != info.locked)
				{
					info.locked = value;
					dirty = true;

					// Locking an item raises nothing; only the unlock direction notifies
					// listeners.
					if (!info.locked )
					{
						// Notifco que me han desbloqueado.
						if (OnItemUnlocked != null)  OnItemUnlocked( HashCode );
					}
				}
			}
		}
		
		public int EnergyRestore
		{
			get { return info.energyRestore; }
		}

		/// <summary>
		/// Returns the lifestyle value, while the lower-case style property returns the shoes
		/// style.
		/// </summary>
		public int Style
		{
			get { return info.lifestyle; }
		}
		
		public string IconSprite
		{
			get { return info.iconSprite; }
		}
		
		public int Level
		{
			get { return info.level; }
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
			// Fresh copy on each read. A null colors list makes the copy throw.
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

		public int NumUses
		{
			get { return info.numUses; }
		}

		public bool HasAnySkillMod
		{
			// True only if some mod is above zero; negative mods alone give false.
			get { return info.skillsMods.control>0 || info.skillsMods.endurance>0 || info.skillsMods.power>0 || info.skillsMods.technique>0 || info.skillsMods.vision>0; }
		}
		
		public FootballSkillsData SkillsMods
		{
			get { return info.skillsMods; }
		}
		
	}
}
