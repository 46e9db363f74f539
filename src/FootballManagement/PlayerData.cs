/*
 * Holds one football player's career state in a single PlayerDataInfo value and exposes the
 * operations that change it: money, gold and XP modifiers, stat, skill, look and staff snapshots,
 * owned items with timed purchases, consumables with equip and consumption, sponsors, team
 * contracts, statistics, sanctions, challenges, agent negotiations and an inventory. Most mutators
 * edit info in place, call SetDirty (which flags only Main players) and then raise their specific
 * events followed by the general OnUpdate. The ApplyData overloads compare the stored snapshot
 * with the new one, clamp ranges and fire events only for fields that differ. Contract events go
 * to OnContractUpdateHighPriority before OnContractUpdate, and SetContractPhase can park one such
 * event until SendDelayedContractEvent is called. Catalog data for items, consumables and teams is
 * resolved through the ManagementDataManager singleton.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Utils;
using FootballManagement;

namespace FootballManagement
{

	/**
	 * \class PlayerData
 	 * \inherit IItemHash
 	 * It means the player in the career.
	 */
	public class PlayerData : IItemHash
	{
		/// Info collects internal data for this instance
		private PlayerDataInfo info;

		/// <summary>
		/// Takes the PlayerDataInfo by value, but because it is a struct its lists and dictionaries
		/// stay the same objects the caller holds, so later edits through either side are visible
		/// to both. HashCode is computed once here from the id string.
		/// </summary>
		public PlayerData (PlayerDataInfo init) : base()
		{
			info = init;
			_HashCode = info.id.GetHashCode();
		}

		// When the main player gets a consumable or item. This event
		// won't work if we're trying to add more of an item or
		// consumable which is already at its maximum number of owned items.
		public event Action<ItemsUpdateType,int> OnItemsUpdate;
		/// <summary>
		/// Fired by AddConsumable, EquipConsumable, both UnequipConsumable overloads and the
		/// consumption paths, always with the consumable's HashCode as the int argument.
		/// </summary>
		public event Action<ConsumableUpdateType,int> OnConsumableUpdate;
		/// <summary>
		/// Fired by AddItem only when the resulting update type is Added, so restored uses and
		/// timed purchases do not reach it; it fires before OnItemsUpdate.
		/// </summary>
		public event Action<int> OnItemAddedUpdate;
		/// <summary>
		/// Fired by RemoveItem just before OnItemsUpdate(Removed).
		/// </summary>
		public event Action<int> OnItemRemovedUpdate;
		/// <summary>
		/// Sponsor events are raised by AddSponsor and RemoveSponsor only after the id list has
		/// changed; a duplicate add or removing an absent id raises nothing.
		/// </summary>
		public event Action<SponsorsUpdateType,int> OnSponsorsUpdate;
		public event Action<int> OnSponsorAddedUpdate;
		public event Action<int> OnSponsorRemovedUpdate;
		
		/// <summary>
		/// Raised through NotifyUpdate, so it is always followed by OnUpdate(Statistics).
		/// </summary>
		public event Action OnStatisticsUpdate;
		public event Action OnSanctionUpdate;
		/// <summary>
		/// OnDisqualifiedUpdate and OnExpiatedDisqualificationUpdate never both fire in one
		/// ApplyData(ConfederationSanction) call; the rise or fall of disqualifications picks one.
		/// </summary>
		public event Action OnDisqualifiedUpdate;
		public event Action OnExpiatedDisqualificationUpdate;
		public event Action OnGotYellowCardUpdate;
		public event Action<PlayerEffect> OnEffectUpdate;
		/// <summary>
		/// Raised by ApplyData(PlayerEffects) before OnEffectUpdate when the iceSpray flag flips.
		/// </summary>
		public event Action OnIceSprayEffectUpdate;

		/// <summary>
		/// The int argument is the contract id string's GetHashCode, not an index into the
		/// contracts list.
		/// </summary>
		public event Action<ContractChangeType, int> OnContractUpdate;
		// This is called BEFORE the regular OnContractUpdate EVENT
		public event Action<ContractChangeType, int> OnContractUpdateHighPriority;
		/// <summary>
		/// Raised by TrainSkills with the trained skill and its new train level, after ApplyData
		/// has stored the new skills.
		/// </summary>
		public event Action<PlayerFootballSkill, int> OnTrainedSkill;

		/// <summary>
		/// Raised by StartNegotiation for the Started and Replaced results; calling it again for
		/// the team already under negotiation raises nothing.
		/// </summary>
		public event Action<TeamId, StartAgentNegotiationResult> OnStartedAgentNegotiation;
		public event Action<TeamId> OnStoppedAgentNegotiation;
		/// <summary>
		/// Raised by ImmediateNegotiation and CompletedNegotiation with the team whose negotiation
		/// ended.
		/// </summary>
		public event Action<TeamId> OnCompletedAgentNegotiation;

		/// <summary>
		/// Values sent through OnConsumableUpdate. The consumption paths report
		/// ConsumedAndDestroyed whenever the owned count drops, and Consumed when a multi-use
		/// consumable still has uses left.
		/// </summary>
		public enum ConsumableUpdateType
		{
			Added,
			Equipped,
			ReplacedEquipped,
			Unequipped,
			Consumed,
			ConsumedAndDestroyed,
			RestoredConsumption,
		}
		
		/// <summary>
		/// Returned by EquipConsumable; Equipped is also returned when another consumable of the
		/// same type was swapped out, which shows only in the ReplacedEquipped event.
		/// </summary>
		public enum EquipConsumableResult
		{
			Equipped = 1,
			DontOwnIt,
			WasAlreadyEquipped,
		}
		
		public enum UnequipConsumableResult
		{
			Unequipped = 1,
			DontOwnIt,
			CouldUnequipBecauseNotEquipped,
		}
		
		/// <summary>
		/// Values sent through OnItemsUpdate. AddItem produces Added, RestoredConsumption or
		/// StartedTimedPurchase, and RemoveItem produces Removed.
		/// </summary>
		public enum ItemsUpdateType
		{
			Added,
			Removed,
			Equipped,
			ReplacedEquipped,
			Unequipped,
			Consumed,
			ConsumedAndDestroyed,
			RestoredConsumption,
			StartedTimedPurchase,
		}

		public enum SponsorsUpdateType
		{
			Added,
			Removed,
		}

		/// <summary>
		/// Hash of the contract id whose phase event SetContractPhase parked in
		/// WaitForOtherContractRemove mode; 0 means nothing is pending and SendDelayedContractEvent
		/// does nothing.
		/// </summary>
		private int delayedEventContractId;
		/// <summary>
		/// Change type paired with the parked id; only Signed or Rejected are stored here, and the
		/// previous value stays if the new phase is neither.
		/// </summary>
		private ContractChangeType delayedEventContractChangeType;

		/// <summary>
		/// Kinds of contract change reported to the contract events. Within this class only Signed,
		/// Rejected, Renewed, the three relation changes, BecameCaptain and NoMoreCaptain are sent.
		/// </summary>
		public enum ContractChangeType
		{
			NewAutoSigned,
			NewInNegotiation,
			Signed,
			Rejected,
			CancelledByContractor,
			ExpiredDueToOtherSigned,
			Renewed,
			FullfilledAndExpired,
			FailedAndExpired,
			RelationChanged,
			AuxiliaryRelationChanged,
			AuxiliaryRelation2Changed,
			BecameCaptain,
			NoMoreCaptain,
			RosterPositionUpdated,
			NotSigned,
		}

		/// <summary>
		/// Chooses whether SetContractPhase raises its contract events at once or parks them until
		/// SendDelayedContractEvent is called.
		/// </summary>
		public enum SetContractPhaseEventMode
		{
			SendImmediately = 1,
			WaitForOtherContractRemove,
		}

		/// <summary>
		/// TrainSkills maps skillType 0 to 9 onto these members in order, so skillType n
		/// corresponds to the member with value n + 1.
		/// </summary>
		public enum PlayerFootballSkill
		{
			Power = 1,
			Control,
			Technique,
			Endurance,
			Vision,
			PowerFeat,
			ControlFeat,
			TechniqueFeat,
			EnduranceFeat,
			VisionFeat,
		}
		
		public class PlayerDataChangeFootballSkill : PlayerDataChange
		{
			private PlayerFootballSkill stat;
		}

		/// <summary>
		/// Reason passed with OnHasHealthToPlayChange: the injury values come from
		/// ApplyData(PlayerStats), the ice-spray values from ApplyData(PlayerEffects).
		/// </summary>
		public enum ReasonHasHealthToPlayChanged
		{
			Injuried = 1,
			HealedInjury,
			AppliedIceSpray,
			IceSprayExpired,
		}

		public enum PlayerEffect
		{
			IceSpray = 1,
		}

		/// <summary>
		/// Result of StartNegotiation; Started and Replaced overwrite the negotiation state while
		/// OngoingiWithSameTeam leaves it as is. StartNegotiation itself never returns
		/// InsufficientAgentLevel.
		/// </summary>
		public enum StartAgentNegotiationResult
		{
			Started = 0,
			Replaced,
			OngoingiWithSameTeam,
			InsufficientAgentLevel,
		}

		/// <summary>
		/// Result of StopNegotiation; NoOngoingNegotiation means the stored team id already had
		/// teamId 0.
		/// </summary>
		public enum StopAgentNegotiationResult
		{
			Stoppped = 0,
			NoOngoingNegotiation,
		}

		/// <summary>
		/// Selects whether a finished negotiation only clears the negotiation state
		/// (AlreadyGeneratedOffer) or also appends the team to agentNegotiatedOffers, which
		/// GeneratedAgentNegotiatedOffers later empties.
		/// </summary>
		public enum CompletedNegotiationMode
		{
			AlreadyGeneratedOffer = 0,
			GenerateOfferInNextOffserWindow,
		}

		/// <summary>
		/// Results of AddInventoryItem, RemoveInventoryItem and ClearInventory; none of those
		/// methods raise events.
		/// </summary>
		public enum AddInventoryResult
		{
			Added = 1,
			CantAddNoSpaceLeft,
		}

		public enum RemoveInventoryResult
		{
			Removed = 1,
			CantRemoveNotInInventory,
		}

		public enum ClearInventoryResult
		{
			Cleared = 1,
			NotClearedAlreadyEmpty,
		}

		/// <summary>
		/// Only the Main player is ever flagged here; changes to any other player type leave dirty
		/// untouched. The Name, Surname and ShirtNum setters set globalDirty instead for CPU
		/// players.
		/// </summary>
		public void SetDirty ()
		{
			if (Type == PlayerType.Main)
			{
				dirty = true;
			}
		}

		/// <summary>
		/// Linear search of the out-of-scope list; ids added by AddOutOfScopeCompInst stay until
		/// CleanOutOfScopeCompetitionsIdsTillYear drops them.
		/// </summary>
		public bool HasOutOfScopeCompInst (CompetitionInstanceId id)
		{
			return info.outOfScopeCompInsts.Contains (id);
		}

		/// <summary>
		/// No duplicate check: adding the same id twice stores two entries, which
		/// HasOutOfScopeCompInst treats the same as one.
		/// </summary>
		public void AddOutOfScopeCompInst (CompetitionInstanceId id)
		{
			info.outOfScopeCompInsts.Add (id);
			SetDirty ();
		}

		/// <summary>
		/// Rebuilds the list keeping only instances whose year is strictly greater than year.
		/// Example: entries for years 5, 6 and 7 with year 6 leave only 7, and dirty is set because
		/// the count went from 3 to 1; if nothing is dropped the list is still replaced but dirty
		/// is not set.
		/// </summary>
		public void CleanOutOfScopeCompetitionsIdsTillYear (int year)
		{
			List<CompetitionInstanceId> newIds = new List<CompetitionInstanceId>();
			for (int i = 0; i < info.outOfScopeCompInsts.Count; i++)
			{
				CompetitionInstanceId inst = info.outOfScopeCompInsts[i];
				if (inst.year > year)
				{
					newIds.Add (inst);
				}
			}
			// Comparing counts is enough because the rebuilt list can only lose entries, never
			// gain them.
			bool changed;
			if (info.outOfScopeCompInsts.Count != newIds.Count)
			{
				changed = true;
			}
			else
			{
				changed = false;
			}
			info.outOfScopeCompInsts = newIds;

			if (changed)
			{
				SetDirty ();
			}
		}

		/// <summary>
		/// Appends without checking for an existing contract with the same id; GetContractIndexById
		/// will afterwards find the first match.
		/// </summary>
		public void AddTeamContract (PlayerContractData.PlayerContractDataInfo contract)
		{
			info.teamsContracts.Add (contract);
			SetDirty ();
		}

		/// <summary>
		/// The id must be present: an unknown id gives index -1 and List.RemoveAt throws
		/// ArgumentOutOfRangeException. No contract event is raised here.
		/// </summary>
		public void RemoveTeamContract (string contractId)
		{
			int contractIndex = GetContractIndexById (contractId);
			info.teamsContracts.RemoveAt (contractIndex);
			SetDirty ();
		}

		/// <summary>
		/// Returns false and changes nothing for a sponsor already held. On success it lifts
		/// sponsorsRelation to at least 60.000004 without lowering a higher value, then raises the
		/// added, generic sponsor, relation, stat and OnUpdate events in that order.
		/// </summary>
		public bool AddSponsor (int sponsorId)
		{
			if (info.sponsorsIds.Contains (sponsorId))
			{
				return false;
			}
			info.sponsorsIds.Add (sponsorId);
			// This is a bit odd, but let's encourage the player to buy this item
			info.stats.sponsorsRelation = Mathf.Max (info.stats.sponsorsRelation, 60.000004f);
			SetDirty ();

			if (OnSponsorAddedUpdate != null) {
				OnSponsorAddedUpdate(sponsorId);
			}
			if (OnSponsorsUpdate != null) {
				OnSponsorsUpdate(SponsorsUpdateType.Added,sponsorId);
			}
			// Raised even when Mathf.Max left sponsorsRelation unchanged.
			if (OnSponsorsRelationUpdate != null) {
				OnSponsorsRelationUpdate();
			}
			if (OnStatUpdate != null) {
				OnStatUpdate(PlayerStat.SponsorsRelation);
			}
			if (OnUpdate != null) {
				OnUpdate(PlayerDataChangeType.Sponsors);
			}

			return true;
		}

		/// <summary>
		/// Counterpart of AddSponsor that leaves sponsorsRelation alone; List.Remove drops the
		/// single stored entry, since AddSponsor never stores duplicates.
		/// </summary>
		public bool RemoveSponsor (int sponsorId)
		{
			if (!info.sponsorsIds.Contains (sponsorId))
			{
				return false;
			}
			info.sponsorsIds.Remove (sponsorId);

			SetDirty ();

			if (OnSponsorRemovedUpdate != null) {
				OnSponsorRemovedUpdate(sponsorId);
			}
			if (OnSponsorsUpdate != null) {
				OnSponsorsUpdate(SponsorsUpdateType.Removed,sponsorId);
			}
			if (OnUpdate != null) {
				OnUpdate(PlayerDataChangeType.Sponsors);
			}

			return true;
		}

		/// <summary>
		/// The AddItem overloads all funnel into AddItem(PlayerItemData, int, int); num defaults to
		/// 1, and purchaseTime 0 means an immediate purchase rather than a timed one.
		/// </summary>
		public bool AddItem (int itemId)
		{
			return AddItem (itemId, 1);
		}

		public bool AddItem (int itemId, int num)
		{
			return AddItem (itemId, num, 0);
		}

		public bool AddItem (int itemId, int num, int purchaseTime)
		{
			// Resolves the catalog entry through the ManagementDataManager singleton, and the
			// stored entry is then keyed by that entry's HashCode.
			var itemData = ManagementDataManager.GetInstance().GetPlayerItemById(itemId);
			return AddItem (itemData, num, purchaseTime);
		}

		public bool AddItem (PlayerItemData itemData, int num)
		{
			return AddItem (itemData, num, 0);
		}

		/// <summary>
		/// Merges one purchase into itemsIds, which holds at most one entry per item HashCode. A
		/// new item gets a fresh entry; an existing one is handled by item type: mono-ownable items
		/// can be re-acquired only when numOwned is 0, multi-use items only when some uses have
		/// been spent, and mono-use items stack. A positive purchaseTime instead starts a timed
		/// purchase or moves it earlier. Returns false when nothing changed, and then no event or
		/// metric is sent.
		/// </summary>
		public bool AddItem (PlayerItemData itemData, int num, int purchaseTime)
		{
			int itemId = itemData.HashCode;
			int index = IndexOfItem (itemId);
			ItemsUpdateType updateType = ItemsUpdateType.Added;
			// No entry for this item yet, so one is created whatever the item type.
			if (index == -1) 
			{
				// Don't have anything equivalent
				PurchasedPlayerItem item;
				// Immediate purchase: the entry owns num copies with a full set of uses.
				if (purchaseTime == 0)
				{
					item = new PurchasedPlayerItem (itemId);
					item.numOwned = num;
					item.numUsesLeft = itemData.NumUses;
					updateType = PlayerData.ItemsUpdateType.Added;
				}
				else
				{
					// Current local time in whole seconds since DateTime.MinValue; purchaseTime is
					// added as seconds, so 3600 makes the purchase end an hour from now.
					long now = (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond);
					item = new PurchasedPlayerItem (itemId, now + purchaseTime);
					// A timed purchase owns nothing until FinishPurchasingItems sees SecondsLeft
					// reach 0 and increments numOwned.
					item.numOwned = 0;
					item.numUsesLeft = 0;
					updateType = ItemsUpdateType.StartedTimedPurchase;
				}
				info.itemsIds.Add (item);
				SetDirty ();
			}
			else if (PlayerItemsUtils.ItemTypeIsMonoOwnable(itemData.Type))
			{
				// Mono-ownable items: numOwned is held at 1 and num is not added; a second
				// immediate purchase while one is owned returns false.
				if (purchaseTime == 0)
				{
					if (info.itemsIds[index].numOwned == 0)
					{
						info.itemsIds[index].numOwned = 1;
						updateType = PlayerData.ItemsUpdateType.Added;
						SetDirty ();
					}
					else
					{
						return false;
					}
				}
				else
				{
					long now = (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond);
					long endTimePurchase = now + purchaseTime;
					// A timed purchase is accepted if none is running or the new one would finish
					// earlier. Example: an existing end of now+600 rejects purchaseTime 3600 but
					// accepts 300.
					if ((info.itemsIds[index].endPurchaseTime == 0) ||
					    (endTimePurchase < info.itemsIds[index].endPurchaseTime))
					{
						info.itemsIds[index].endPurchaseTime = endTimePurchase;
						updateType = ItemsUpdateType.StartedTimedPurchase;
						SetDirty ();
					}
					else
					{
						return false;
					}
				}
			}
			else if (!PlayerItemsUtils.ItemTypeIsMonoUse (itemData.Type))
			{
				// If it isn't mono use and it already has all its uses left it means it wasn't
				// used at all and therefore we can't buy it anymore.
				if (info.itemsIds[index].numUsesLeft == itemData.NumUses)
				{
					return false;
				}
				// Immediate re-purchase of a multi-use item refills numUsesLeft to NumUses without
				// changing numOwned, and reports RestoredConsumption rather than Added.
				if (purchaseTime == 0)
				{
					// Now we can buy it now
					PurchasedPlayerItem item = info.itemsIds[index];
					item.numUsesLeft = itemData.NumUses;
					info.itemsIds[index] = item;
					updateType = PlayerData.ItemsUpdateType.RestoredConsumption;
					SetDirty ();
					updateType = PlayerData.ItemsUpdateType.RestoredConsumption;
				}
				else
				{
					long now = (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond);
					long endTimePurchase = now + purchaseTime;
					// Same earliest-end rule as for mono-ownable items; the uses stay as they are
					// until the purchase finishes.
					if ((info.itemsIds[index].endPurchaseTime == 0) ||
					    (endTimePurchase < info.itemsIds[index].endPurchaseTime))
					{
						info.itemsIds[index].endPurchaseTime = endTimePurchase;
						updateType = ItemsUpdateType.StartedTimedPurchase;
						SetDirty ();
					}
					else
					{
						return false;
					}
				}
			}
			else 
			{
				// Mono-use items stack by count. Example: 2 owned plus num 3 gives 5.
				if (purchaseTime == 0)
				{
					PurchasedPlayerItem item = info.itemsIds[index];
					item.numOwned += num;
					info.itemsIds[index] = item;
					SetDirty ();
					updateType = PlayerData.ItemsUpdateType.Added;
				}
				else
				{
					long now = (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond);
					long endTimePurchase = now + purchaseTime;
					if ((info.itemsIds[index].endPurchaseTime == 0) ||
					    (endTimePurchase < info.itemsIds[index].endPurchaseTime))
					{
						info.itemsIds[index].endPurchaseTime = endTimePurchase;
						updateType = ItemsUpdateType.StartedTimedPurchase;
						SetDirty ();
					}
					else
					{
						return false;
					}
				}
			}
			
			SetDirty ();
			// Only Added reaches OnItemAddedUpdate, while OnItemsUpdate receives every accepted
			// update type; AddItem raises no OnUpdate.
			if (updateType == ItemsUpdateType.Added)
			{
				if (OnItemAddedUpdate != null) {
					OnItemAddedUpdate(itemId);
				}
			}
			if (OnItemsUpdate != null) {
				OnItemsUpdate(updateType,itemId);
			}
			// Purchase metrics are posted only for the Main player and never for Feature items,
			// and a timed purchase is posted when it starts.
			if (info.type == PlayerType.Main &&
			    itemData.Type != ItemType.Feature)
			{
				MetricsEvents.PostPurchaseItem(itemData.ID,
				                                       itemData.Type.ToString(),
				                                       itemData.Level);
			}
			return true;

		}

		/// <summary>
		/// Removes the whole entry, whatever its numOwned or any pending timed purchase, then
		/// raises the removed, items and OnUpdate(Items) events. Returns false when no entry has
		/// that id.
		/// </summary>
		public bool RemoveItem (int itemId)
		{
			if (!HasItem (itemId))
			{
				return false;
			}
			int index = GetItemIndex (itemId);
			if (index != -1)
			{
				info.itemsIds.RemoveAt (index);

				SetDirty ();
				
				if (OnItemRemovedUpdate != null) {
					OnItemRemovedUpdate(itemId);
				}
				if (OnItemsUpdate != null) {
					OnItemsUpdate(ItemsUpdateType.Removed,itemId);
				}
				if (OnUpdate != null) {
					OnUpdate(PlayerDataChangeType.Items);
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Consumes from whichever consumable of this type is equipped. DontOwnIt means no list
		/// exists for the type; DontHaveAnyEquipped means a list exists but no entry in it is
		/// flagged equipped.
		/// </summary>
		public ConsumableConsumptionResult ConsumeEquippedConsumable (ConsumableType type, 
		                                                              int consumptionAmount)
		{
			if (!info.consumables.ContainsKey (type))
			{
				return ConsumableConsumptionResult.DontOwnIt;
			}
			int index = IndexOfEquippedConsumable (type);
			if (index == -1)
			{
				return ConsumableConsumptionResult.DontHaveAnyEquipped;
			}
			return ConsumeConsumableAtIndex (type, index, consumptionAmount);
		}

		/// <summary>
		/// Consumes a specific consumable by HashCode, whether or not it is equipped.
		/// </summary>
		public ConsumableConsumptionResult ConsumeConsumable (ConsumableType type, 
		                                                      int consumableId,
		                                                      int consumptionAmount)
		{
			int index = IndexOfConsumable (type, consumableId);
			if (index == -1)
			{
				return ConsumableConsumptionResult.DontOwnIt;
			}
			return ConsumeConsumableAtIndex (type, index, consumptionAmount);
		}

		/// <summary>
		/// Records a purchase of num units. A consumable not held yet gets a new entry with full
		/// uses; a held multi-use consumable has its uses refilled, and a held mono-use consumable
		/// adds num to numOwned. Events and the dirty flag come before the purchase metric, which
		/// is posted only for the Main player.
		/// </summary>
		public void AddConsumable (ConsumableData consumable, int num)
		{
			int index = IndexOfConsumable (consumable.Type, consumable.HashCode);

			ConsumableUpdateType updateType = ConsumableUpdateType.Added;
			if (index == -1)
			{
				// Don't have
				PlayerConsumable item = new PlayerConsumable ();
				item.id = consumable.HashCode;
				item.numOwned = num;
				item.numUsesLeft = consumable.NumUses;
				if (info.consumables.ContainsKey (consumable.Type))
				{

					// Like a mascara or a sponsor, you can only have one at the same time
					if (info.consumables[consumable.Type].Count > 0 &&
					    ConsumablesUtils.ConsumableTypeIsMonoOwnable (consumable.Type))
					{
						// Overwriting slot 0 keeps mono-ownable types at a single entry; the
						// previously held consumable of that type is dropped.
						info.consumables[consumable.Type][0] = item;
					}
					else
					{
						info.consumables[consumable.Type].Add (item);
					}
				}
				else
				{
					info.consumables.Add (consumable.Type, new List<PlayerConsumable>(){item});
				}
			}
			else if (!ConsumablesUtils.ConsumableTypeIsMonoUse (consumable.Type))
			{
				// Like a league or a gym

				PlayerConsumable item = info.consumables[consumable.Type][index];
				item.numUsesLeft = consumable.NumUses;
				info.consumables[consumable.Type][index] = item;
				// RestoredConsumption tells listeners the uses were refilled rather than a unit
				// added.
				updateType = ConsumableUpdateType.RestoredConsumption;
			}
			else
			{
				// Has equivalent

				PlayerConsumable item = info.consumables[consumable.Type][index];
				// Mono-use consumables stack by count, like mono-use items.
				item.numOwned += num;
				info.consumables[consumable.Type][index] = item;
			}
			
			if (OnConsumableUpdate != null) {
				OnConsumableUpdate(updateType, consumable.HashCode);
			}
			if (OnUpdate != null) {
				OnUpdate(PlayerDataChangeType.Consumables);
			}
			SetDirty ();

			if (info.type == PlayerType.Main)
			{
				MetricsEvents.PostPurchaseItem (consumable.ID,
				                                        consumable.Type.ToString(),
				                                        consumable.Level);
			}
		}

		/// <summary>
		/// Keeps at most one equipped consumable per type: a different entry that is already
		/// equipped is unequipped first and the event becomes ReplacedEquipped. Ownership is
		/// checked by HashCode within the consumable's type.
		/// </summary>
		public EquipConsumableResult EquipConsumable (ConsumableData consumable)
		{
			int index = IndexOfConsumable (consumable.Type, consumable.HashCode);
			if (index == -1)
			{
				return EquipConsumableResult.DontOwnIt;
			}

			bool alreadyHadOne = false;

			int equippedIndex = IndexOfEquippedConsumable (consumable.Type);
			if (equippedIndex != -1)
			{
				// Equipping the entry that is already equipped changes nothing and raises no
				// event.
				if (equippedIndex == index)
				{
					return EquipConsumableResult.WasAlreadyEquipped;
				}
				PlayerConsumable item = info.consumables[consumable.Type][equippedIndex];
				item.equipped = false;
				info.consumables[consumable.Type][equippedIndex] = item;
				alreadyHadOne = true;
			}
			{
				PlayerConsumable item = info.consumables[consumable.Type][index];
				item.equipped = true;
				info.consumables[consumable.Type][index] = item;
			}
			ConsumableUpdateType updateType;
			if (alreadyHadOne)
			{
				updateType =  ConsumableUpdateType.ReplacedEquipped;
			}
			else
			{
				updateType = ConsumableUpdateType.Equipped;
			}
			SetDirty ();
			if (OnConsumableUpdate != null) {
				OnConsumableUpdate(updateType, consumable.HashCode);
			}
			return EquipConsumableResult.Equipped;
		}

		/// <summary>
		/// Unequips a specific consumable; returns DontOwnIt when it is not in its type's list and
		/// CouldUnequipBecauseNotEquipped when it is held but not equipped.
		/// </summary>
		public UnequipConsumableResult UnequipConsumable (ConsumableData consumableData)
		{
			int index = IndexOfConsumable (consumableData.Type, consumableData.HashCode);
			if (index == -1)
			{
				return UnequipConsumableResult.DontOwnIt;
			}
			PlayerConsumable item = info.consumables[consumableData.Type][index];
			if (!item.equipped)
			{
				return UnequipConsumableResult.CouldUnequipBecauseNotEquipped;
			}
			
			item.equipped = false;
			info.consumables[consumableData.Type][index] = item;

			SetDirty ();
			if (OnConsumableUpdate != null) {
				OnConsumableUpdate(ConsumableUpdateType.Unequipped, consumableData.HashCode);
			}
			return UnequipConsumableResult.Unequipped;
		}

		/// <summary>
		/// Unequips whatever is equipped for the type; the event carries the unequipped entry's id
		/// because the caller named only the type.
		/// </summary>
		public UnequipConsumableResult UnequipConsumable (ConsumableType type)
		{
			int index = IndexOfEquippedConsumable (type);
			if (index == -1)
			{
				return UnequipConsumableResult.CouldUnequipBecauseNotEquipped;
			}
			PlayerConsumable item = info.consumables[type][index];
			item.equipped = false;
			info.consumables[type][index] = item;
			
			SetDirty ();
			if (OnConsumableUpdate != null) {
				OnConsumableUpdate(ConsumableUpdateType.Unequipped, item.id);
			}
			return UnequipConsumableResult.Unequipped;
		}

		/// <summary>
		/// Shared by the consumption paths so each reports both OnConsumableUpdate and
		/// OnUpdate(Consumables); equip and unequip raise only OnConsumableUpdate.
		/// </summary>
		private void SendConsuambleUpdate (ConsumableUpdateType updateType, int consumableId)
		{
			if (OnConsumableUpdate != null) {
				OnConsumableUpdate(updateType, consumableId);
			}
			if (OnUpdate != null) {
				OnUpdate(PlayerDataChangeType.Consumables);
			}
		}

		/// <summary>
		/// Applies consumptionAmount to the entry at index. Mono-use types lose units from
		/// numOwned. Other types lose uses; when uses reach 0 one unit is spent and, if units
		/// remain, uses are refilled from the catalog's NumUses, so surplus consumption does not
		/// carry into the next unit. Emptied entries are removed, and a type left with no entries
		/// is removed from the dictionary so ContainsKey then reports it as not owned.
		/// </summary>
		private ConsumableConsumptionResult ConsumeConsumableAtIndex (ConsumableType type, 
		                                                              int index, int consumptionAmount)
		{
			PlayerConsumable item = info.consumables[type][index];
			// The id is read before any removal so the event can still name the consumable.
			int itemId = info.consumables[type][index].id;
			if (ConsumablesUtils.ConsumableTypeIsMonoUse (type))
			{
				// Example: 3 owned and consumptionAmount 1 leaves 2 and returns
				// ReducedNumberStillHaveSome; consumptionAmount 3 or more removes the entry and
				// returns ReducedNumberNoneLeft.
				item.numOwned -= consumptionAmount;
				if (item.numOwned <= 0)
				{
					info.consumables[type].RemoveAt (index);
					if (info.consumables[type].Count == 0)
					{
						info.consumables.Remove (type);
					}
					SetDirty ();
					SendConsuambleUpdate (ConsumableUpdateType.ConsumedAndDestroyed, itemId);
					return ConsumableConsumptionResult.ReducedNumberNoneLeft;
				}
				else
				{
					SetDirty ();
					info.consumables[type][index] = item;
					SendConsuambleUpdate (ConsumableUpdateType.ConsumedAndDestroyed, itemId);
					return ConsumableConsumptionResult.ReducedNumberStillHaveSome;
				}
			}
			else
			{
				// A negative numUsesLeft makes the entry unusable here: nothing changes and no
				// event is raised.
				if (item.numUsesLeft < 0)
				{
					return ConsumableConsumptionResult.UsedAndUnconsumable;
				}
				// Example: 2 owned, 1 use left, NumUses 5 and consumptionAmount 3: uses drop to
				// -2, one unit is spent, the remaining unit is refilled to 5 and
				// UsedAndDestroyedButStillHaveSome is returned.
				item.numUsesLeft -= consumptionAmount;
				if (item.numUsesLeft <= 0)
				{
					item.numOwned--;
					if (item.numOwned <= 0)
					{
						info.consumables[type].RemoveAt (index);
						if (info.consumables[type].Count == 0)
						{
							info.consumables.Remove(type);
						}
					}
					else
					{
						// Looks the catalog entry up by the stored id to get the full use count
						// for the next unit.
						ConsumableData consumableData = 
							ManagementDataManager.GetInstance().GetConsumableById(itemId);
						item.numUsesLeft = consumableData.NumUses;
						info.consumables[type][index] = item;
					}

					SetDirty ();
					SendConsuambleUpdate (ConsumableUpdateType.ConsumedAndDestroyed, itemId);
					// item keeps its decremented count even after the entry was removed, so this
					// test gives UsedAndDestroyed only when the last unit went.
					if (item.numOwned <= 0)
					{
						return ConsumableConsumptionResult.UsedAndDestroyed;
					}
					else
					{
						return ConsumableConsumptionResult.UsedAndDestroyedButStillHaveSome;
					}
				}
				else
				{
					SetDirty ();
					info.consumables[type][index] = item;
					SendConsuambleUpdate (ConsumableUpdateType.Consumed, itemId);
					return ConsumableConsumptionResult.UsedStillUsable;
				}
			}
		}

		/// <summary>
		/// Returns the position of consumableId within its type's list, or -1 when the type has no
		/// list or the id is absent.
		/// </summary>
		private int IndexOfConsumable (ConsumableType type, int consumableId)
		{
			if (!info.consumables.ContainsKey (type))
			{
				return -1;
			}
			for (int i = 0; i < info.consumables[type].Count; i++)
			{
				if (info.consumables[type][i].id == consumableId)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Fires the specific event first and then OnUpdate(type), so general listeners always run
		/// after the specific ones for setters and statistics updates.
		/// </summary>
		public void NotifyUpdate (Action action, PlayerDataChangeType type)
		{
			if (action != null) {
				action ();
			}
			if (OnUpdate != null) {
				OnUpdate (type);
			}
		}
		
		/// <summary>
		/// Clears and refills a caller-supplied list so one list can be reused across calls; the
		/// list must not be null.
		/// </summary>
		public void GetSponsorsIds (ref List<int> sponsors)
		{
			sponsors.Clear ();
			sponsors.AddRange (info.sponsorsIds);
		}
		
		public bool HasSponsor (int sponsorId)
		{
			return info.sponsorsIds.Contains (sponsorId);
		}

		public bool HasOneSponsor ()
		{
			return (info.sponsorsIds.Count > 0);
		}

		public int SponsorsCount ()
		{
			return (info.sponsorsIds.Count);
		}

		/// <summary>
		/// Fills the list with the id of every entry, including items still in a timed purchase.
		/// </summary>
		public void GetItemsIds (ref List<int> itemsIds)
		{
			itemsIds.Clear ();
			for (int i = 0; i < info.itemsIds.Count; i++)
			{
				PurchasedPlayerItem item = info.itemsIds[i];
				itemsIds.Add (item.id);
			}
		}

		/// <summary>
		/// Adds the same item objects that itemsIds holds; GetItem's null return shows
		/// PurchasedPlayerItem is a reference type, so changes made through them alter the stored
		/// entries.
		/// </summary>
		public void GetPurchasedItems (ref List<PurchasedPlayerItem> items)
		{
			items.Clear ();
			for (int i = 0; i < info.itemsIds.Count; i++)
			{
				PurchasedPlayerItem item = info.itemsIds[i];
				items.Add (item);
			}
		}

		/// <summary>
		/// Returns a new list with the entries whose IsPurchasing is true.
		/// </summary>
		public List<PurchasedPlayerItem> GetPurchasingItems ()
		{
			List<PurchasedPlayerItem> items = new List<PurchasedPlayerItem>();
			for (int i = 0; i < info.itemsIds.Count; i++)
			{
				PurchasedPlayerItem item = info.itemsIds[i];
				if (item.IsPurchasing)
				{
					items.Add (item);
				}
			}
			return items;
		}

		/// <summary>
		/// Completes every timed purchase whose SecondsLeft is 0: the end time is cleared, one unit
		/// is added and the status becomes Owned. Returns how many entries completed; no item event
		/// is raised here.
		/// </summary>
		public int FinishPurchasingItems ()
		{
			int itemsUpdated = 0;
			for (int i = 0; i < info.itemsIds.Count; i++)
			{
				// The entry is changed through this reference, so no write-back into the list is
				// needed.
				PurchasedPlayerItem item = info.itemsIds[i];
				if (item.IsPurchasing &&
				    item.SecondsLeft == 0)
				{
					item.endPurchaseTime = 0;
					item.numOwned++;
					item.status = PlayerItemOwnershipStatus.Owned;
					SetDirty ();
					itemsUpdated++;
				}
			}
			return itemsUpdated;
		}

		/// <summary>
		/// Any entry counts, whether owned or still being purchased; HasItem performs the same
		/// search.
		/// </summary>
		public bool HasOrIsPurchasingItem (int itemId)
		{
			for (int i = 0; i < info.itemsIds.Count; i++)
			{
				if (info.itemsIds[i].id == itemId)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsPurchasingItem (int itemId)
		{
			for (int i = 0; i < info.itemsIds.Count; i++)
			{
				if (info.itemsIds[i].id == itemId &&
				    info.itemsIds[i].IsPurchasing)
				{
					return true;
				}
			}
			return false;
		}

		public bool HasItem (int itemId)
		{
			for (int i = 0; i < info.itemsIds.Count; i++)
			{
				if (info.itemsIds[i].id == itemId)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the stored entry itself, or null when no entry has that id.
		/// </summary>
		public PurchasedPlayerItem GetItem (int itemId)
		{
			int itemIndex = GetItemIndex (itemId);
			if (itemIndex != -1)
			{
				return info.itemsIds[itemIndex];
			}
			return null;
		}

		private int GetItemIndex (int itemId)
		{
			for (int i = 0; i < info.itemsIds.Count; i++)
			{
				if (info.itemsIds[i].id == itemId)
				{
					return i;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Counts entries whose catalog data has the given type, looking each id up through
		/// ManagementDataManager; entries in a timed purchase are counted too.
		/// </summary>
		public int GetNumItems (ItemType type)
		{
			int numItems = 0;
			ManagementDataManager manager = ManagementDataManager.GetInstance ();
			for (int i = 0; i < info.itemsIds.Count; i++)
			{
				PlayerItemData itemData = manager.GetPlayerItemById (info.itemsIds[i].id);
				if (itemData.Type == type)
				{
					numItems++;
				}
			}
			return numItems;
		}

		/// <summary>
		/// Returns the index of the first entry whose catalog type matches, or -1.
		/// </summary>
		private int IndexOfItem (ItemType type)
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance ();
			for (int i = 0; i < info.itemsIds.Count; i++)
			{
				PurchasedPlayerItem item = info.itemsIds[i];
				PlayerItemData itemData = manager.GetPlayerItemById (item.id);
				if (itemData.Type == type)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Index lookup AddItem uses to find the single entry for an item id.
		/// </summary>
		private int IndexOfItem (int id)
		{
			for (int i = 0; i < info.itemsIds.Count; i++)
			{
				PurchasedPlayerItem item = info.itemsIds[i];
				if (item.id == id)
				{
					return i;
				}
			}
			return -1;
		}

		private int IndexOfItem (ItemType type, int itemId)
		{
			for (int i = 0; i < info.itemsIds.Count; i++)
			{
				if (info.itemsIds[i].id == itemId)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the first entry of the type whether or not it is equipped, or null when the type
		/// has no entries.
		/// </summary>
		public PlayerConsumable? GetConsumable (ConsumableType type)
		{
			if (info.consumables.ContainsKey (type))
			{
				if (info.consumables[type].Count == 0)
				{
					return null;
				}
				else
				{
					return info.consumables[type][0];
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the first entry flagged equipped; EquipConsumable keeps at most one per type, so
		/// this is the equipped one.
		/// </summary>
		private int IndexOfEquippedConsumable (ConsumableType type)
		{
			if (!info.consumables.ContainsKey (type))
			{
				return -1;
			}
			for (int i = 0; i < info.consumables[type].Count; i++)
			{
				if (info.consumables[type][i].equipped)
				{
					return i;
				}
			}
			return -1;
		}

		public PlayerConsumable? GetEquippedConsumable (ConsumableType type)
		{
			int index = IndexOfEquippedConsumable (type);
			if (index == -1)
			{
				return null;
			}
			return info.consumables[type][index];
		}

		/// <summary>
		/// Resolves the id to catalog data, then searches by that data's type and HashCode.
		/// </summary>
		public PlayerConsumable? GetConsumable (int consumableId)
		{
			ConsumableData data = ManagementDataManager.GetInstance ().GetConsumableById (consumableId);
			return GetConsumable (data);
		}
		
		public PlayerConsumable? GetConsumable (ConsumableData consumableData)
		{
			if (!info.consumables.ContainsKey (consumableData.Type))
			{
				return null;
			}
			for (int i = 0; i < info.consumables[consumableData.Type].Count; i++)
			{
				if (info.consumables[consumableData.Type][i].id == consumableData.HashCode)
				{
					return info.consumables[consumableData.Type][i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Builds a fresh list per type, so adding or removing in the result leaves the stored
		/// lists intact.
		/// </summary>
		public void GetConsumables (ref Dictionary<ConsumableType, List<PlayerConsumable>> consumables)
		{
			consumables.Clear ();
			foreach (KeyValuePair<ConsumableType, List<PlayerConsumable>> consumablePair in info.consumables)
			{
				consumables.Add (consumablePair.Key, new List<PlayerConsumable>(consumablePair.Value));
			}
		}

		/// <summary>
		/// Clears the target first; a null sanctions dictionary yields an empty result.
		/// </summary>
		public void GetConfederationsSanctions (ref Dictionary<int, ConfederationSanction> sanctions)
		{
			sanctions.Clear ();
			if (info.sanctions == null) {
				return;
			}
			foreach (var sanctionPair in info.sanctions)
			{
				sanctions.Add (sanctionPair.Key, sanctionPair.Value);
			}
		}

		/// <summary>
		/// Guard for GetStatistics, which reads the dictionary without checking the key.
		/// </summary>
		public bool HasStatistics (GameModeCategory gameMode)
		{
			if (info.statistics == null)
			{
				return false;
			}
			return info.statistics.ContainsKey (gameMode);
		}

		public PlayerCategoryStatistics GetStatistics (GameModeCategory gameMode)
		{
			return info.statistics[gameMode];
		}

		/// <summary>
		/// Only the Main player keeps club-year statistics. Each call appends one empty list, and
		/// the list at position n-1 holds year n, so calls must come once per year in order for the
		/// 1-based lookups below to line up.
		/// </summary>
		public void AddNewClubsYearStatistics (int year)
		{
			if (info.type != PlayerType.Main)
			{
				return;
			}
			
			List<PlayerInTeamYearStatistics> statistics = new List<PlayerInTeamYearStatistics>();
			info.clubsYearsStatistics.Add (statistics);
			SetDirty ();
			NotifyUpdate (OnStatisticsUpdate, PlayerDataChangeType.Statistics);
		}
		
		/// <summary>
		/// year is 1-based: year 3 reads clubsYearsStatistics[2]. Returns null when fewer than year
		/// lists exist, otherwise a copy of that year's list.
		/// </summary>
		public List<PlayerInTeamYearStatistics> GetClubYearStatistics (int year)
		{
			if (info.clubsYearsStatistics == null ||
			    info.clubsYearsStatistics.Count < year)
			{
				return null;
			}
			return new List<PlayerInTeamYearStatistics>(info.clubsYearsStatistics[year - 1]);
		}

		/// <summary>
		/// Both indices are 1-based and unchecked, so year and teamNum must be in range.
		/// </summary>
		public PlayerInTeamYearStatistics GetClubYearStatistics (int year, int teamNum)
		{
			return info.clubsYearsStatistics[year - 1][teamNum - 1];
		}

		/// <summary>
		/// Searches only the given 1-based year, whose list must exist.
		/// </summary>
		public bool HasClubYearStatistics (int year, TeamId teamId)
		{
			for (int i = 0; i < info.clubsYearsStatistics[year - 1].Count; i++)
			{
				if (info.clubsYearsStatistics[year - 1][i].teamId == teamId) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Returns a newly constructed value when the team has no entry that year.
		/// </summary>
		public PlayerInTeamYearStatistics GetClubYearStatisticsByTeamId (int year, TeamId teamId)
		{
			for (int i = 0; i < info.clubsYearsStatistics[year - 1].Count; i++)
			{
				PlayerInTeamYearStatistics statistics = info.clubsYearsStatistics[year - 1][i];
				if (statistics.teamId == teamId) {
					return statistics;
				}
			}
			return new PlayerInTeamYearStatistics();
		}

		/// <summary>
		/// Collects every entry for the team across all years, oldest year first.
		/// </summary>
		public List<PlayerInTeamYearStatistics> GetClubYearStatisticsByTeamId (TeamId teamId)
		{
			List <PlayerInTeamYearStatistics> statisticsSpan = new List<PlayerInTeamYearStatistics> ();
			for (int year = 1; year <= info.clubsYearsStatistics.Count; year++)
			{
				for (int i = 0; i < info.clubsYearsStatistics[year - 1].Count; i++)
				{
					PlayerInTeamYearStatistics statistics = info.clubsYearsStatistics[year - 1][i];
					if (statistics.teamId == teamId) {
						statisticsSpan.Add (statistics);
					}
				}
			}
			return statisticsSpan;
		}

		/// <summary>
		/// Walks years from latest to earliest and entries from last to first, collecting the
		/// team's entries. Once collecting has begun, an entry for another team of the same kind
		/// (national or not) ends the walk, while entries of the other kind are skipped. Example:
		/// for club A with entries read newest first A, N (national), A, B, A, the result is A, A,
		/// and B stops the walk.
		/// </summary>
		public List<PlayerInTeamYearStatistics> GetClubLatestConsecutiveYearStatisticsByTeamId (TeamId teamId)
		{
			List <PlayerInTeamYearStatistics> statisticsSpan = new List<PlayerInTeamYearStatistics> ();
			bool finished = false;
			ManagementDataManager manager = ManagementDataManager.GetInstance ();
			// The requested team's macro type decides which other teams can break the span.
			Team team = manager.GetTeamById (teamId, TeamNotFoundReaction.LoadTeamsAsset);
			TeamMacroType macroType = team.Data.MacroType;
			bool isNational = (macroType == TeamMacroType.National);
			for (int year = info.clubsYearsStatistics.Count; !finished && year > 0; year--)
			{
				for (int i = info.clubsYearsStatistics[year - 1].Count - 1; !finished && i >= 0; i--)
				{
					PlayerInTeamYearStatistics statistics = info.clubsYearsStatistics[year - 1][i];
					if (statistics.teamId == teamId) {
						statisticsSpan.Add (statistics);
					}
					else if (statisticsSpan.Count > 0)
					{
						// We were on the span, but not happen the one we want, let's break it
						Team inTeam = manager.GetTeamById (statistics.teamId, TeamNotFoundReaction.LoadTeamsAsset);
						if ((isNational && inTeam.Data.MacroType == TeamMacroType.National) ||
						    (!isNational && inTeam.Data.MacroType != TeamMacroType.National))
						{
							finished = true;
						}
					}
				}
			}
			return statisticsSpan;
		}

		/// <summary>
		/// 0-based position of the team's entry within a 1-based year, or -1.
		/// </summary>
		private int GetClubYearStatisticsIndex (int year, TeamId teamId)
		{
			for (int i = 0; i < info.clubsYearsStatistics[year - 1].Count; i++)
			{
				if (info.clubsYearsStatistics[year - 1][i].teamId == teamId) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns a newly constructed sanction when none is stored for the confederation; nothing
		/// is inserted into the dictionary.
		/// </summary>
		public ConfederationSanction GetConfederationSanction (int confederationId)
		{
			if (info.sanctions.ContainsKey (confederationId))
			{
				return info.sanctions[confederationId];
			}
			return new ConfederationSanction ();
		}

		/// <summary>
		/// Each trainingId is applied at most once, tracked in completedTrainings. skillType 0 to 4
		/// add to the base skills and 5 to 9 to the feat skills, incrementing that slot of
		/// skillsTrainLevel; the result goes through ApplyData, which clamps, stores and raises the
		/// skill events, and OnTrainedSkill then reports the slot's new level. Example: skillType 2
		/// with skillvalue 3 raises technique by 3 before clamping.
		/// </summary>
		public void TrainSkills (int trainingId, int skillType, int skillvalue)
		{
			if (!info.completedTrainings.Contains (trainingId)) 
			{
				info.completedTrainings.Add (trainingId);

				FootballSkillsData skills = info.footballSkills;
				PlayerFootballSkill type = PlayerFootballSkill.Power;
				switch (skillType)
				{
				case 0:
					info.skillsTrainLevel[skillType]++;
					skills.power += skillvalue;
					type = PlayerFootballSkill.Power;
					break;
				case 1:
					info.skillsTrainLevel[skillType]++;
					skills.control += skillvalue;
					type = PlayerFootballSkill.Control;
					break;
				case 2:
					info.skillsTrainLevel[skillType]++;
					skills.technique += skillvalue;
					type = PlayerFootballSkill.Technique;
					break;
				case 3:
					info.skillsTrainLevel[skillType]++;
					skills.endurance += skillvalue;
					type = PlayerFootballSkill.Endurance;
					break;
				case 4:
					info.skillsTrainLevel[skillType]++;
					skills.vision += skillvalue;
					type = PlayerFootballSkill.Vision;
					break;
				case 5:
					info.skillsTrainLevel[skillType]++;
					skills.powerFeat += skillvalue;
					type = PlayerFootballSkill.PowerFeat;
					break;
				case 6:
					info.skillsTrainLevel[skillType]++;
					skills.controlFeat += skillvalue;
					type = PlayerFootballSkill.ControlFeat;
					break;
				case 7:
					info.skillsTrainLevel[skillType]++;
					skills.techniqueFeat += skillvalue;
					type = PlayerFootballSkill.TechniqueFeat;
					break;
				case 8:
					info.skillsTrainLevel[skillType]++;
					skills.enduranceFeat += skillvalue;
					type = PlayerFootballSkill.EnduranceFeat;
					break;
				case 9:
					info.skillsTrainLevel[skillType]++;
					skills.visionFeat += skillvalue;
					type = PlayerFootballSkill.VisionFeat;
					break;
				}				
				ApplyData (skills);

				int currentLevel = info.skillsTrainLevel[skillType];

				if (OnTrainedSkill != null) {
					OnTrainedSkill(type, currentLevel);
				}
			}
		}

		/// <summary>
		/// Stores the array reference itself; later TrainSkills increments write into this same
		/// array.
		/// </summary>
		public void ApplySkillsTrainLevels (int[] skills)
		{
			info.skillsTrainLevel = skills;
			SetDirty ();
		}

		/// <summary>
		/// Clamps base skills to 1 to 65 and feats to 0 to 5, stores the result and raises one
		/// specific event per changed field. OnFootballSkillUpdate fires once, with the last
		/// changed field in declaration order: if power and vision both change it reports Vision.
		/// Nothing is raised or marked dirty when no field differs.
		/// </summary>
		public void ApplyData (FootballSkillsData footballSkills)
		{
			footballSkills.power = Mathf.Clamp (footballSkills.power, 1, 65);
			footballSkills.control = Mathf.Clamp (footballSkills.control, 1, 65);
			footballSkills.technique = Mathf.Clamp (footballSkills.technique, 1, 65);
			footballSkills.endurance = Mathf.Clamp (footballSkills.endurance, 1, 65);
			footballSkills.vision = Mathf.Clamp (footballSkills.vision, 1, 65);
			
			footballSkills.powerFeat = Mathf.Clamp (footballSkills.powerFeat, 0, 5);
			footballSkills.controlFeat = Mathf.Clamp (footballSkills.controlFeat, 0, 5);
			footballSkills.techniqueFeat = Mathf.Clamp (footballSkills.techniqueFeat, 0, 5);
			footballSkills.enduranceFeat = Mathf.Clamp (footballSkills.enduranceFeat, 0, 5);
			footballSkills.visionFeat = Mathf.Clamp (footballSkills.visionFeat, 0, 5);
			
			PlayerFootballSkill type = PlayerFootballSkill.Power;
			bool changed = false;
			FootballSkillsData originalData = info.footballSkills;
			info.footballSkills = footballSkills;
			
			if (originalData.power != footballSkills.power) {
				changed = true;
				if (OnPowerUpdate != null) {
					OnPowerUpdate();
				}
				type = PlayerFootballSkill.Power;
			}
			if (originalData.control != footballSkills.control) {
				changed = true;
				if (OnControlUpdate != null) {
					OnControlUpdate();
				}
				type = PlayerFootballSkill.Control;
			}
			if (originalData.technique != footballSkills.technique) {
				changed = true;
				if (OnTechniqueUpdate != null) {
					OnTechniqueUpdate();
				}
				type = PlayerFootballSkill.Technique;
			}
			if (originalData.endurance != footballSkills.endurance) {
				changed = true;
				if (OnEnduranceUpdate != null) {
					OnEnduranceUpdate();
				}
				type = PlayerFootballSkill.Endurance;
			}
			if (originalData.vision != footballSkills.vision) {
				changed = true;
				if (OnVisionUpdate != null) {
					OnVisionUpdate();
				}
				type = PlayerFootballSkill.Vision;
			}
			if (originalData.powerFeat != footballSkills.powerFeat) {
				changed = true;
				if (OnPowerFeatUpdate != null) {
					OnPowerFeatUpdate();
				}
				type = PlayerFootballSkill.PowerFeat;
			}
			if (originalData.controlFeat != footballSkills.controlFeat) {
				changed = true;
				if (OnControlFeatUpdate != null) {
					OnControlFeatUpdate();
				}
				type = PlayerFootballSkill.ControlFeat;
			}
			if (originalData.techniqueFeat != footballSkills.techniqueFeat) {
				changed = true;
				if (OnTechniqueFeatUpdate != null) {
					OnTechniqueFeatUpdate();
				}
				type = PlayerFootballSkill.TechniqueFeat;
			}
			if (originalData.enduranceFeat != footballSkills.enduranceFeat) {
				changed = true;
				if (OnEnduranceFeatUpdate != null) {
					OnEnduranceFeatUpdate();
				}
				type = PlayerFootballSkill.EnduranceFeat;
			}
			if (originalData.visionFeat != footballSkills.visionFeat) {
				changed = true;
				if (OnVisionFeatUpdate != null) {
					OnVisionFeatUpdate();
				}
				type = PlayerFootballSkill.VisionFeat;
			}
			if (changed) {
				SetDirty ();
				if (OnFootballSkillUpdate != null) {
					OnFootballSkillUpdate(type);
				}
				if (OnUpdate != null) {
					OnUpdate (PlayerDataChangeType.FootballSkills);
				}
			}
		}
		
		/// <summary>
		/// Adds modifier to money within 0 to 99999999 and returns the change actually applied.
		/// Example: money 99999990 with +20 applies +9; money 50 with -80 applies -50. When the
		/// applied change is 0 nothing is raised.
		/// </summary>
		public int ApplyMoneyModifier (int modifier)
		{
			if (modifier != 0)
			{
				// Bounding the modifier before adding keeps money + modifier inside the int range.
				if (modifier > 0 && modifier > (99999999 - info.stats.money))
				{
					modifier = 99999999 - info.stats.money;
				}
				else if (modifier < 0 && modifier < -info.stats.money)
				{
					modifier = -info.stats.money;
				}
				if (modifier != 0)
				{
					int newMoney = Mathf.Clamp (info.stats.money + modifier, 0, 99999999);
					// If the sum still moved in the wrong direction, money keeps its old value and
					// the applied change becomes 0.
					if ((modifier > 0 && newMoney < info.stats.money) ||
					    (modifier < 0 && newMoney > info.stats.money))
					{
						newMoney = info.stats.money;
					}
					modifier = newMoney - info.stats.money;
					if (newMoney != info.stats.money) {
						info.stats.money = newMoney;
						SetDirty ();
						if (OnMoneyUpdate != null) {
							OnMoneyUpdate();
						}
						if (OnStatUpdate != null) {
							OnStatUpdate(PlayerStat.Money);
						}
						if (OnUpdate != null ) {
							OnUpdate(PlayerDataChangeType.Stats);
						}
					}
				}
			}
			return modifier;
		}
		
		/// <summary>
		/// Same steps as ApplyMoneyModifier applied to gold, with the same 99999999 cap and its own
		/// OnGoldUpdate event.
		/// </summary>
		public int ApplyGoldModifier (int modifier)
		{
			if (modifier != 0)
			{
				if (modifier > 0 && modifier > (99999999 - info.stats.gold))
				{
					modifier = 99999999 - info.stats.gold;
				}
				else if (modifier < 0 && modifier < -info.stats.gold)
				{
					modifier = -info.stats.gold;
				}
				if (modifier != 0)
				{
					int newGold = Mathf.Clamp (info.stats.gold + modifier, 0, 99999999);
					if ((modifier > 0 && newGold < info.stats.gold) ||
					    (modifier < 0 && newGold > info.stats.gold))
					{
						newGold = info.stats.gold;
					}
					modifier = newGold - info.stats.gold;
					if (newGold != info.stats.gold) {
						info.stats.gold = newGold;
						SetDirty ();
						if (OnGoldUpdate != null) {
							OnGoldUpdate();
						}
						if (OnStatUpdate != null) {
							OnStatUpdate(PlayerStat.Gold);
						}
						if (OnUpdate != null ) {
							OnUpdate(PlayerDataChangeType.Stats);
						}
					}
				}
			}
			return modifier;
		}

		/// <summary>
		/// Clamps XP to 0 through MaxXp and returns the applied change; for example -500 with 200
		/// XP applies -200. The level is computed before and after, and OnLevelChange fires between
		/// OnXpUpdate and OnStatUpdate only when it differs.
		/// </summary>
		public int ApplyXpModifier (int modifier)
		{
			int newXp = Mathf.Clamp (info.stats.xp + modifier, 0, StaticConf.Management.Player.MaxXp);
			modifier = newXp - info.stats.xp;
			if (newXp != info.stats.xp) 
			{
				
				int currentLevel = PlayerStatsUtils.LevelByXp (info.stats.xp);
				info.stats.xp = newXp;
				SetDirty ();
				if (OnXpUpdate != null) {
					OnXpUpdate();
				}
				int newLevel = info.stats.Level;
				if (newLevel != currentLevel) {
					if (OnLevelChange != null) {
						OnLevelChange(currentLevel, newLevel);
					}
				}
				if (OnStatUpdate != null) {
					OnStatUpdate(PlayerStat.Xp);
				}
				if (OnUpdate != null ) {
					OnUpdate(PlayerDataChangeType.Stats);
				}
			}
			return modifier;
		}

		/// <summary>
		/// Stores a whole stats snapshot. money and gold are copied from the current values first,
		/// so this path never changes them; only the money and gold modifiers do. Other fields are
		/// clamped before comparison, and OnStatUpdate reports the last changed field in
		/// declaration order.
		/// </summary>
		public void ApplyData (PlayerStats stats)
		{
			bool changed = false;
			PlayerStat type = PlayerStat.Age;

			int currentXp = info.stats.xp;
			
			// Captured before info.stats changes so the injury branch can tell whether
			// HasHealthToPlay flipped.
			bool originalHasHealthToPlay = HasHealthToPlay;
			
			stats.money = info.stats.money;
			stats.gold = info.stats.gold;

			PlayerStats originalStats = info.stats;
			stats.happiness = Mathf.Clamp (stats.happiness, 0, 100);
			stats.sponsorsRelation = Mathf.Clamp (stats.sponsorsRelation, 0, 100);
			stats.girlfriendRelation = Mathf.Clamp (stats.girlfriendRelation, 0, 100);
			stats.energy = Mathf.Clamp (stats.energy, 0, 100);
			// Example: credits 12 are stored as 10, and injuryLevel -1 as 0.
			stats.credits = Mathf.Clamp (stats.credits, 0, 10);
			stats.injuryLevel = Mathf.Clamp (stats.injuryLevel, 0, 30);
			info.stats = stats;
			if (originalStats.xp != stats.xp) {

				// Uses the XP saved before info.stats was overwritten; stats.Level gives the new
				// level.
				int currentLevel = PlayerStatsUtils.LevelByXp(currentXp);
				
				changed = true;
				if (OnXpUpdate != null) {
					OnXpUpdate();
				}
				type = PlayerStat.Xp;

				int newLevel = stats.Level;
				if (newLevel != currentLevel) {
					if (OnLevelChange != null) {
						OnLevelChange(currentLevel, newLevel);
					}
				}
			}
			if (originalStats.age != stats.age) {
				changed = true;
				if (OnAgeUpdate != null) {
					OnAgeUpdate();
				}
				type = PlayerStat.Age;
			}
			if (originalStats.happiness != stats.happiness) {
				changed = true;
				if (OnHappinessUpdate != null) {
					OnHappinessUpdate();
				}
				type = PlayerStat.Happiness;
			}
			if (originalStats.sponsorsRelation != stats.sponsorsRelation) {
				changed = true;
				if (OnSponsorsRelationUpdate != null) {
					OnSponsorsRelationUpdate();
				}
				type = PlayerStat.SponsorsRelation;
			}
			if (originalStats.girlfriendRelation != stats.girlfriendRelation) {
				changed = true;
				if (OnGirlfriendRelationUpdate != null) {
					OnGirlfriendRelationUpdate();
				}
				type = PlayerStat.GirlfriendRelation;
			}
			if (originalStats.energy != stats.energy) {
				changed = true;
				if (OnEnergyUpdate != null) {
					OnEnergyUpdate();
				}
				type = PlayerStat.Energy;
			}
			if (originalStats.credits != stats.credits) {
				changed = true;
				if (OnCreditsUpdate != null) {
					OnCreditsUpdate();
				}
				type = PlayerStat.Credits;
			}
			if (originalStats.injuryLevel != stats.injuryLevel) {
				changed = true;
				if (OnInjuryLevelUpdate != null) {
					OnInjuryLevelUpdate();
				}
				// Health change is reported only when HasHealthToPlay flips; an active ice spray
				// can keep it true across an injury change. Reaching injury level 0 is reported as
				// HealedInjury, any other level as Injuried.
				if (originalHasHealthToPlay != HasHealthToPlay) {
					if (OnHasHealthToPlayChange != null) {
						if (stats.injuryLevel == 0) {
							OnHasHealthToPlayChange(HasHealthToPlay, ReasonHasHealthToPlayChanged.HealedInjury);
						}
						else {
							OnHasHealthToPlayChange(HasHealthToPlay, ReasonHasHealthToPlayChanged.Injuried);
						}
					}
				}
				type = PlayerStat.InjuryLevel;
			}

			
			if (changed) {
				SetDirty ();
				if (OnStatUpdate != null) {
					OnStatUpdate(type);
				}
				if (OnUpdate != null ) {
					OnUpdate(PlayerDataChangeType.Stats);
				}
			}
		}

		/// <summary>
		/// Stores the effects snapshot; only iceSpray is compared. A flip of HasHealthToPlay caused
		/// by it is reported as AppliedIceSpray when the spray turns on and IceSprayExpired when it
		/// turns off.
		/// </summary>
		public void ApplyData (PlayerEffects effects)
		{
			bool changed = false;
			PlayerEffect type = PlayerEffect.IceSpray;

			PlayerEffects originalEffects = info.effects;
			bool originalHasHealthToPlay = HasHealthToPlay;
			info.effects = effects;
			
			if (originalEffects.iceSpray != effects.iceSpray) {
				changed = true;
				if (OnIceSprayEffectUpdate != null) {
					OnIceSprayEffectUpdate();
				}
				if (originalHasHealthToPlay != HasHealthToPlay) {
					if (OnHasHealthToPlayChange != null) {
						if (effects.iceSpray) {
							OnHasHealthToPlayChange(HasHealthToPlay, ReasonHasHealthToPlayChanged.AppliedIceSpray);
						}
						else {
							OnHasHealthToPlayChange(HasHealthToPlay, ReasonHasHealthToPlayChanged.IceSprayExpired);
						}
					}
				}
				type = PlayerEffect.IceSpray;
			}
			
			if (changed) {
				SetDirty ();
				if (OnEffectUpdate != null) {
					OnEffectUpdate(type);
				}
				if (OnUpdate != null ) {
					OnUpdate(PlayerDataChangeType.Effects);
				}
			}
		}
		
		/// <summary>
		/// Inserts or overwrites the statistics for the game mode, always marking dirty and
		/// notifying, even when the values are equal.
		/// </summary>
		public void ApplyData (GameModeCategory gameMode, PlayerCategoryStatistics categoryStatistics)
		{
			info.statistics[gameMode] = categoryStatistics;
			SetDirty ();

			NotifyUpdate (OnStatisticsUpdate, PlayerDataChangeType.Statistics);
		}

		/// <summary>
		/// teamStatistics.year is 1-based and its year list must already exist through
		/// AddNewClubsYearStatistics. An existing entry for the team is replaced in place,
		/// otherwise the entry is appended.
		/// </summary>
		public void ApplyData (PlayerInTeamYearStatistics teamStatistics)
		{
			int index = GetClubYearStatisticsIndex (teamStatistics.year, teamStatistics.teamId);
			if (index == -1)
			{
				info.clubsYearsStatistics[teamStatistics.year - 1].Add (teamStatistics);
			}
			else
			{
				info.clubsYearsStatistics[teamStatistics.year - 1][index] = teamStatistics;
			}
			SetDirty ();

			NotifyUpdate (OnStatisticsUpdate, PlayerDataChangeType.Statistics);
		}
		
		/// <summary>
		/// Compares each look field and raises its event; eyesType, jawType and noseType all raise
		/// OnHeadTypeUpdate, which can therefore fire up to three times in one call. OnLookUpdate
		/// reports the last changed element.
		/// </summary>
		public void ApplyData (PlayerLookData look)
		{
			bool changed = false;
			PlayerLookElement type = PlayerLookElement.EyesColor;

			PlayerLookData originalLook = info.look;
			info.look = look;
			
			if (originalLook.eyesColor != look.eyesColor) {
				changed = true;
				if (OnEyesColorUpdate != null) {
					OnEyesColorUpdate();
				}
				type = PlayerLookElement.EyesColor;
			}
			if (originalLook.hairColor != look.hairColor) {
				changed = true;
				if (OnHairColorUpdate != null) {
					OnHairColorUpdate();
				}
				type = PlayerLookElement.HairColor;
			}
			if (originalLook.skinColor != look.skinColor) {
				changed = true;
				if (OnSkinColorUpdate != null) {
					OnSkinColorUpdate();
				}
				type = PlayerLookElement.SkinColor;
			}
			if (originalLook.eyesType != look.eyesType) {
				changed = true;
				if (OnHeadTypeUpdate != null) {
					OnHeadTypeUpdate();
				}
				type = PlayerLookElement.HeadType;
			}
			if (originalLook.jawType != look.jawType) {
				changed = true;
				if (OnHeadTypeUpdate != null) {
					OnHeadTypeUpdate();
				}
				type = PlayerLookElement.HeadType;
			}
			if (originalLook.noseType != look.noseType) {
				changed = true;
				if (OnHeadTypeUpdate != null) {
					OnHeadTypeUpdate();
				}
				type = PlayerLookElement.HeadType;
			}
			if (originalLook.hairStyle != look.hairStyle) {
				changed = true;
				if (OnHairStyleUpdate != null) {
					OnHairStyleUpdate();
				}
				type = PlayerLookElement.HairStyle;
			}

			if (originalLook.height != look.height) {
				changed = true;
				if (OnHeightUpdate != null) {
					OnHeightUpdate();
				}
				type = PlayerLookElement.Height;
			}
			if (originalLook.muscles != look.muscles) {
				changed = true;
				if (OnMusclesUpdate != null) {
					OnMusclesUpdate();
				}
				type = PlayerLookElement.Muscles;
			}

			if (changed) {
				SetDirty ();
				if (OnLookUpdate != null) {
					OnLookUpdate(type);
				}
				if (OnUpdate != null ) {
					OnUpdate(PlayerDataChangeType.Look);
				}
			}
		}
		
		/// <summary>
		/// Clamps both ranks to 0 to 3, then compares each staff field. Rank changes raise their
		/// own rank events but report the same PlayerStaffElement as the matching level, so
		/// OnStaffUpdate alone does not tell a rank change from a level change.
		/// </summary>
		public void ApplyData (PlayerStaffData staff)
		{
			bool changed = false;
			PlayerStaffElement type = PlayerStaffElement.Physiotherapist;

			staff.personalCoachRank = Mathf.Clamp (staff.personalCoachRank, 0, 3);
			staff.personalTrainerRank = Mathf.Clamp (staff.personalTrainerRank, 0, 3);

			PlayerStaffData originalStaff = info.staff;
			info.staff = staff;

			if (originalStaff.physiotherapistLevel != staff.physiotherapistLevel) {
				changed = true;
				if (OnPhysiotherapistUpdate != null) {
					OnPhysiotherapistUpdate();
				}
				type = PlayerStaffElement.Physiotherapist;
			}
			if (originalStaff.personalTrainerLevel != staff.personalTrainerLevel) {
				changed = true;
				if (OnPersonalTrainerUpdate != null) {
					OnPersonalTrainerUpdate();
				}
				type = PlayerStaffElement.PersonalTrainer;
			}
			if (originalStaff.personalCoachLevel != staff.personalCoachLevel) {
				changed = true;
				if (OnPersonalCoachUpdate != null) {
					OnPersonalCoachUpdate();
				}
				type = PlayerStaffElement.PersonalCoach;
			}
			if (originalStaff.pressAgentLevel != staff.pressAgentLevel) {
				changed = true;
				if (OnPressAgentUpdate != null) {
					OnPressAgentUpdate();
				}
				type = PlayerStaffElement.PressAgent;
			}
			if (originalStaff.mentorLevel != staff.mentorLevel) {
				changed = true;
				if (OnMentorUpdate != null) {
					OnMentorUpdate();
				}
				type = PlayerStaffElement.Mentor;
			}
			if (originalStaff.personalCoachRank != staff.personalCoachRank) {
				changed = true;
				if (OnPersonalCoachRankUpdate != null) {
					OnPersonalCoachRankUpdate();
				}
				type = PlayerStaffElement.PersonalCoach;
			}
			if (originalStaff.personalTrainerRank != staff.personalTrainerRank) {
				changed = true;
				if (OnPersonalTrainerRankUpdate != null) {
					OnPersonalTrainerRankUpdate();
				}
				type = PlayerStaffElement.PersonalTrainer;
			}

			if (changed) {
				SetDirty ();
				if (OnStaffUpdate != null) {
					OnStaffUpdate(type);
				}
				if (OnUpdate != null ) {
					OnUpdate(PlayerDataChangeType.Staff);
				}
			}
		}
		
		public void ApplyData (ConfederationSanction sanction)
		{
			ConfederationSanction originalSanction = GetConfederationSanction (sanction.confederationId);
			info.sanctions[sanction.confederationId] = sanction;
			SetDirty ();

			// A rise in disqualifications reports a new ban and a fall reports one served.
			// OnSanctionUpdate always fires, even with no change.
			if (sanction.disqualifications > originalSanction.disqualifications) {
				if (OnDisqualifiedUpdate != null) {
					OnDisqualifiedUpdate();
				}
			}
			else if (sanction.disqualifications < originalSanction.disqualifications) {
				if (OnExpiatedDisqualificationUpdate != null) {
					OnExpiatedDisqualificationUpdate();
				}
			}
			if (sanction.yellowCards > originalSanction.yellowCards) {
				if (OnGotYellowCardUpdate != null) {
					OnGotYellowCardUpdate();
				}
			}


			if (OnSanctionUpdate != null) {
				OnSanctionUpdate();
			}
		}

		/// <summary>
		/// Linear search for the entry matching competition, year and team; null when none matches.
		/// </summary>
		public PlayerCompetitionStatistics? GetCompetitionStatistics (int competitionId, int year, TeamId teamId)
		{
			for (int i = 0; i < info.competitionsStatistics.Count; i++)
			{
				PlayerCompetitionStatistics statistics = info.competitionsStatistics[i];
				if (statistics.competitionId == competitionId &&
				    statistics.year == year &&
				    statistics.teamId == teamId)
				{
					return statistics;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a copy of the whole list; the filters below also build new lists, so callers
		/// cannot alter the stored list through them.
		/// </summary>
		public List<PlayerCompetitionStatistics> GetCompetitionsStatistics ()
		{
			return new List<PlayerCompetitionStatistics> (info.competitionsStatistics);
		}

		public List<PlayerCompetitionStatistics> GetCompetitionStatisticsByYearAndTeam (int year, TeamId teamId)
		{
			List<PlayerCompetitionStatistics> statisticsList = new List<PlayerCompetitionStatistics>();
			for (int i = 0; i < info.competitionsStatistics.Count; i++)
			{
				PlayerCompetitionStatistics statistics = info.competitionsStatistics[i];
				if (statistics.year == year &&
				    statistics.teamId == teamId)
				{
					statisticsList.Add (statistics);
				}
			}
			return statisticsList;
		}

		public List<PlayerCompetitionStatistics> GetCompetitionStatisticsByCompetitionAndYear (int competitionId, int year)
		{
			List<PlayerCompetitionStatistics> statisticsList = new List<PlayerCompetitionStatistics>();
			for (int i = 0; i < info.competitionsStatistics.Count; i++)
			{
				PlayerCompetitionStatistics statistics = info.competitionsStatistics[i];
				if (statistics.competitionId == competitionId &&
				    statistics.year == year)
				{
					statisticsList.Add (statistics);
				}
			}
			return statisticsList;
		}

		public List<PlayerCompetitionStatistics> GetCompetitionsStatisticsByTeam (TeamId teamId)
		{
			List<PlayerCompetitionStatistics> statisticsList = new List<PlayerCompetitionStatistics>();
			for (int i = 0; i < info.competitionsStatistics.Count; i++)
			{
				PlayerCompetitionStatistics statistics = info.competitionsStatistics[i];
				if (statistics.teamId == teamId)
				{
					statisticsList.Add (statistics);
				}
			}
			return statisticsList;
		}
		
		public List<PlayerCompetitionStatistics> GetCompetitionsStatisticsByCompetition (int competitionId)
		{
			List<PlayerCompetitionStatistics> statisticsList = new List<PlayerCompetitionStatistics>();
			for (int i = 0; i < info.competitionsStatistics.Count; i++)
			{
				PlayerCompetitionStatistics statistics = info.competitionsStatistics[i];
				if (statistics.competitionId == competitionId)
				{
					statisticsList.Add (statistics);
				}
			}
			return statisticsList;
		}
		
		public List<PlayerCompetitionStatistics> GetCompetitionsStatisticsByYear (int year)
		{
			List<PlayerCompetitionStatistics> statisticsList = new List<PlayerCompetitionStatistics>();
			for (int i = 0; i < info.competitionsStatistics.Count; i++)
			{
				PlayerCompetitionStatistics statistics = info.competitionsStatistics[i];
				if (statistics.year == year)
				{
					statisticsList.Add (statistics);
				}
			}
			return statisticsList;
		}

		/// <summary>
		/// Appends without checking for an existing entry with the same competition, year and team;
		/// GetCompetitionStatistics returns the first such match.
		/// </summary>
		public void AddCompetitionStatistics (PlayerCompetitionStatistics statistics)
		{
			info.competitionsStatistics.Add(statistics);
			SetDirty ();
		}

		/// Main Player Specific

		public bool IsInitialized
		{
			// A player counts as initialized once its name is non-null and non-empty, which
			// CompleteMainPlayerCreation provides.
			get
			{
				return (info.name != null && info.name != string.Empty);
			}
		}

		/// <summary>
		/// Copies identity and look from the creation data, replacing info.look with a new
		/// PlayerLookData. Unlike ApplyData(PlayerLookData) it raises no per-field events, only
		/// OnUpdate(Personal).
		/// </summary>
		public void CompleteMainPlayerCreation (MainPlayerCreationData data)
		{
			info.name = data.name;
			info.surname = data.surname;
			info.countryId = data.countryId;
			info.shirtNum = data.shirtNum;

			PlayerLookData look = new PlayerLookData();
			look.skinColor	= data.skinColor;
			look.eyesColor	= data.eyesColor;
			look.hairColor	= data.hairColor;
			look.eyesType	= data.eyesType;
			look.jawType	= data.jawType;
			look.noseType	= data.noseType;
			look.hairStyle	= data.hairStyle;
			look.height		= data.height;
			look.muscles	= data.muscles;
			info.look	= look;

			SetDirty ();

			if (OnUpdate != null) {
				OnUpdate(PlayerDataChangeType.Personal);
			}
		}

		/// <summary>
		/// Returns the first contract with that id, or null.
		/// </summary>
		public PlayerContractData.PlayerContractDataInfo? GetContractById (string id)
		{
			for (int i = 0; i < info.teamsContracts.Count; i++)
			{
				var data = info.teamsContracts[i];
				if (data.id == id)
				{
					return data;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns -1 when absent; every caller below indexes teamsContracts with the result
		/// directly, so the contract id must exist.
		/// </summary>
		private int GetContractIndexById (string id)
		{
			for (int i = 0; i < info.teamsContracts.Count; i++)
			{
				if (info.teamsContracts[i].id == id)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The contract entry is read, changed and written back, and dirty is marked only when the
		/// amount differs; no contract event is sent. The goal, man-of-the-match and assist setters
		/// below behave the same.
		/// </summary>
		public void SetTeamContractMatchMoney (string contractId, int money)
		{
			int index = GetContractIndexById (contractId);
			PlayerContractData.PlayerContractDataInfo data = info.teamsContracts[index];
			if (money != data.matchMoney) {
				data.matchMoney = money;
				info.teamsContracts[index] = data;
				SetDirty ();
			}
		}
		
		public void SetTeamContractManOfTheMatchMoney (string contractId, int money)
		{
			int index = GetContractIndexById (contractId);
			PlayerContractData.PlayerContractDataInfo data = info.teamsContracts[index];
			if (money != data.manOfTheMatchMoney) {
				data.manOfTheMatchMoney = money;
				info.teamsContracts[index] = data;
				SetDirty ();
			}
		}
		
		public void SetTeamContractGoalMoney (string contractId, int money)
		{
			int index = GetContractIndexById (contractId);
			PlayerContractData.PlayerContractDataInfo data = info.teamsContracts[index];
			if (money != data.goalMoney) {
				data.goalMoney = money;
				info.teamsContracts[index] = data;
				SetDirty ();
			}
		}
		
		public void SetTeamContractAssistMoney (string contractId, int money)
		{
			int index = GetContractIndexById (contractId);
			PlayerContractData.PlayerContractDataInfo data = info.teamsContracts[index];
			if (money != data.assistMoney) {
				data.assistMoney = money;
				info.teamsContracts[index] = data;
				SetDirty ();
			}
		}

		/// <summary>
		/// Adds modifier to the coach relation, clamped to 0 to 100, and sends RelationChanged only
		/// when the stored value changed. Example: 95 + 10 stores 100; a further +10 leaves 100 and
		/// sends nothing.
		/// </summary>
		public void ModifyTeamContractCoachRelation (string contractId, float modifier)
		{
			int index = GetContractIndexById (contractId);
			PlayerContractData.PlayerContractDataInfo data = info.teamsContracts[index];
			float newValue = Mathf.Clamp (data.relation + modifier, 0f, 100f);
			if (newValue != data.relation) {
				data.relation = newValue;
				info.teamsContracts[index] = data;
				SetDirty ();

				if (OnContractUpdateHighPriority != null) {
					OnContractUpdateHighPriority(PlayerData.ContractChangeType.RelationChanged, data.id.GetHashCode());
				}
				if (OnContractUpdate != null) {
					OnContractUpdate(PlayerData.ContractChangeType.RelationChanged, data.id.GetHashCode());
				}
			}
		}
		
		/// <summary>
		/// Same steps as ModifyTeamContractCoachRelation applied to auxiliaryRelation, reported as
		/// AuxiliaryRelationChanged.
		/// </summary>
		public void ModifyTeamContractTeamRelation (string contractId, float modifier)
		{
			int index = GetContractIndexById (contractId);
			PlayerContractData.PlayerContractDataInfo data = info.teamsContracts[index];
			float newValue = Mathf.Clamp (data.auxiliaryRelation + modifier, 0f, 100f);
			if (newValue != data.auxiliaryRelation) {
				data.auxiliaryRelation = newValue;
				info.teamsContracts[index] = data;
				SetDirty ();

				if (OnContractUpdateHighPriority != null) {
					OnContractUpdateHighPriority(PlayerData.ContractChangeType.AuxiliaryRelationChanged, data.id.GetHashCode());
				}
				if (OnContractUpdate != null) {
					OnContractUpdate(PlayerData.ContractChangeType.AuxiliaryRelationChanged, data.id.GetHashCode());
				}
			}
		}
		
		/// <summary>
		/// Same steps applied to auxiliaryRelation2, reported as AuxiliaryRelation2Changed.
		/// </summary>
		public void ModifyTeamContractFansRelation (string contractId, float modifier)
		{
			int index = GetContractIndexById (contractId);
			PlayerContractData.PlayerContractDataInfo data = info.teamsContracts[index];
			float newValue = Mathf.Clamp (data.auxiliaryRelation2 + modifier, 0f, 100f);
			if (newValue != data.auxiliaryRelation2) {
				data.auxiliaryRelation2 = newValue;
				info.teamsContracts[index] = data;
				SetDirty ();

				if (OnContractUpdateHighPriority != null) {
					OnContractUpdateHighPriority(PlayerData.ContractChangeType.AuxiliaryRelation2Changed, data.id.GetHashCode());
				}
				if (OnContractUpdate != null) {
					OnContractUpdate(PlayerData.ContractChangeType.AuxiliaryRelation2Changed, data.id.GetHashCode());
				}
			}
		}

		/// <summary>
		/// Updates the phase and, when it changed, reports a Signed phase as Signed and a Failed
		/// phase as Rejected; any other new phase is stored without an event. With
		/// WaitForOtherContractRemove the event goes into the single delayed slot instead,
		/// overwriting any earlier parked one, until SendDelayedContractEvent runs.
		/// </summary>
		public void SetContractPhase (string contractId, ContractPhase phase, SetContractPhaseEventMode eventMode = SetContractPhaseEventMode.SendImmediately)
		{
			int index = GetContractIndexById (contractId);
			PlayerContractData.PlayerContractDataInfo data = info.teamsContracts[index];
			if (phase != data.phase) {
				data.phase = phase;
				info.teamsContracts[index] = data;
				SetDirty ();

				if (eventMode == SetContractPhaseEventMode.SendImmediately) {
					if (OnContractUpdateHighPriority != null) {
						if (data.phase == ContractPhase.Signed) {
							OnContractUpdateHighPriority (PlayerData.ContractChangeType.Signed, data.id.GetHashCode ());
						} else if (data.phase == ContractPhase.Failed) {
							OnContractUpdateHighPriority (PlayerData.ContractChangeType.Rejected, data.id.GetHashCode ());
						}
					}
					if (OnContractUpdate != null) {
						if (data.phase == ContractPhase.Signed) {
							OnContractUpdate (PlayerData.ContractChangeType.Signed, data.id.GetHashCode ());
						} else if (data.phase == ContractPhase.Failed) {
							OnContractUpdate (PlayerData.ContractChangeType.Rejected, data.id.GetHashCode ());
						}
					}
				} else {
					this.delayedEventContractId = data.id.GetHashCode ();
					if (data.phase == ContractPhase.Signed) {
						this.delayedEventContractChangeType = PlayerData.ContractChangeType.Signed;
					} else if (data.phase == ContractPhase.Failed) {
						this.delayedEventContractChangeType = PlayerData.ContractChangeType.Rejected;
					}
				}
			}
		}

		/// <summary>
		/// Sends the parked contract event to the high-priority listeners, then the regular ones.
		/// The slot is cleared before the handlers run, so a handler that parks a new event keeps
		/// it for the next call.
		/// </summary>
		public void SendDelayedContractEvent ()
		{
			if (this.delayedEventContractId != 0) {
				
				int id = this.delayedEventContractId;
				ContractChangeType changeType = this.delayedEventContractChangeType;
				this.delayedEventContractId = 0;
				
				if (OnContractUpdateHighPriority != null) {
					OnContractUpdateHighPriority (changeType, id);
				}
				if (OnContractUpdate != null) {
					OnContractUpdate (changeType, id);
				}
			}
		}

		/// <summary>
		/// Sends BecameCaptain or NoMoreCaptain only when the flag actually changes.
		/// </summary>
		public void SetTeamCaptain (string contractId, bool isCaptain)
		{
			int index = GetContractIndexById (contractId);
			PlayerContractData.PlayerContractDataInfo data = info.teamsContracts[index];
			if (isCaptain != data.captain) {
				data.captain = isCaptain;
				info.teamsContracts[index] = data;
				SetDirty ();

				if (OnContractUpdateHighPriority != null) {
					if (data.captain) {
						OnContractUpdateHighPriority (PlayerData.ContractChangeType.BecameCaptain, data.id.GetHashCode ());
					} else {
						OnContractUpdateHighPriority (PlayerData.ContractChangeType.NoMoreCaptain, data.id.GetHashCode ());
					}
				}
				if (OnContractUpdate != null) {
					if (data.captain) {
						OnContractUpdate (PlayerData.ContractChangeType.BecameCaptain, data.id.GetHashCode ());
					} else {
						OnContractUpdate (PlayerData.ContractChangeType.NoMoreCaptain, data.id.GetHashCode ());
					}
				}
			}
		}
		
		/// <summary>
		/// Changes no stored field; it only marks dirty and sends Renewed for the contract, which
		/// must exist.
		/// </summary>
		public void RenewTeamContract (string contractId)
		{
			int index = GetContractIndexById (contractId);
			PlayerContractData.PlayerContractDataInfo data = info.teamsContracts[index];
			SetDirty ();

			if (OnContractUpdateHighPriority != null) {
				OnContractUpdateHighPriority (PlayerData.ContractChangeType.Renewed, data.id.GetHashCode ());
			}
			if (OnContractUpdate != null) {
				OnContractUpdate (PlayerData.ContractChangeType.Renewed, data.id.GetHashCode ());
			}
		}
		
		/// <summary>
		/// Sets the renegotiable flag without raising an event, marking dirty even when it was
		/// already set.
		/// </summary>
		public void SetContractRenegotiable (string contractId)
		{
			int index = GetContractIndexById (contractId);
			PlayerContractData.PlayerContractDataInfo data = info.teamsContracts[index];
			data.renegotiable = true;
			info.teamsContracts[index] = data;
			SetDirty ();
		}
		
		public void SetContractNotRenegotiable (string contractId)
		{
			int index = GetContractIndexById (contractId);
			PlayerContractData.PlayerContractDataInfo data = info.teamsContracts[index];
			data.renegotiable = false;
			info.teamsContracts[index] = data;
			SetDirty ();
		}

		/// <summary>
		/// Removes the first matching league id; an absent id leaves the list unchanged but still
		/// marks dirty.
		/// </summary>
		public void RemoveNegotiatingLeague (int leagueId)
		{
			info.negotiatingLeagues.Remove (leagueId);
			SetDirty ();
		}

		public void EmptyNegotiatingLeagues ()
		{
			info.negotiatingLeagues.Clear ();
		}

		/// <summary>
		/// Resets type, level and prize when a challenge is active; the stored number of levels is
		/// left as it was.
		/// </summary>
		public void ClearChallenge ()
		{
			if (info.currentChallenge != ChallengeType.UNDEFINED) {
				info.currentChallenge = ChallengeType.UNDEFINED;
				info.currentChallengeLevel = 0;
				info.currentChallengePrize = 0;
				
				SetDirty ();
			}
		}

		/// <summary>
		/// Ends the challenge exactly as ClearChallenge does; no prize is paid here.
		/// </summary>
		public void SuccessChallenge ()
		{
			ClearChallenge ();
		}

		/// <summary>
		/// Overwrites any running challenge and restarts at level 0.
		/// </summary>
		public void StartNewChallenge (ChallengeType challengeType, int numLevels, int prize)
		{
			info.currentChallenge = challengeType;
			info.currentChallengeLevel = 0;
			info.currentChallengePrize = prize;
			info.currentlChallengeNumLevels = numLevels;

			SetDirty ();
		}
		
		/// <summary>
		/// Increments the level with no bound check against currentlChallengeNumLevels.
		/// </summary>
		public void CompletedChallengeLevel ()
		{
			info.currentChallengeLevel++;
			
			SetDirty ();
		}
		
		/// <summary>
		/// Any failure drops progress back to level 0.
		/// </summary>
		public void FailedChallengeLevel ()
		{
			if (info.currentChallengeLevel != 0) {
				info.currentChallengeLevel = 0;
				
				SetDirty ();
			}
		}

		/// <summary>
		/// A stored team id whose teamId is 0 means no negotiation. Starting with none or with a
		/// different team stores the team, its current league and an end week negotiationNumWeeks
		/// after the game's current calendar time, then raises OnStartedAgentNegotiation with
		/// Started or Replaced. The same team again returns OngoingiWithSameTeam and keeps the old
		/// end week.
		/// </summary>
		public StartAgentNegotiationResult StartNegotiation (Team team, int negotiationNumWeeks)
		{
			StartAgentNegotiationResult result;
			if (info.agentNegotiationTeamId.teamId == 0)
			{
				// No ongoing negotiation
				result = StartAgentNegotiationResult.Started;
				info.agentNegotiationTeamId = team.Data.CompleteId;
				info.agentNegotiationStartLeagueId = team.CurrentLeagueId;
				info.agentNegotiationEndWeek = ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime + negotiationNumWeeks;
				SetDirty ();
				if (OnStartedAgentNegotiation != null)
				{
					OnStartedAgentNegotiation (info.agentNegotiationTeamId, StartAgentNegotiationResult.Started);
				}
			}
			else if (info.agentNegotiationTeamId == team.Data.CompleteId)
			{
				// Continuing with same team
				result = StartAgentNegotiationResult.OngoingiWithSameTeam;
			}
			else
			{
				result = StartAgentNegotiationResult.Replaced;
				info.agentNegotiationTeamId = team.Data.CompleteId;
				info.agentNegotiationStartLeagueId = team.CurrentLeagueId;
				info.agentNegotiationEndWeek = ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime + negotiationNumWeeks;
				SetDirty ();
				if (OnStartedAgentNegotiation != null)
				{
					OnStartedAgentNegotiation(info.agentNegotiationTeamId, result);
				}
			}
			return result;
		}

		/// <summary>
		/// Resets team, start league and end week to their zero values and reports the team that
		/// was under negotiation.
		/// </summary>
		public StopAgentNegotiationResult StopNegotiation ()
		{
			StopAgentNegotiationResult result;
			if (info.agentNegotiationTeamId.teamId == 0) {
				// No ongoing negotiation
				result = StopAgentNegotiationResult.NoOngoingNegotiation;
			}
			else {
				result = StopAgentNegotiationResult.Stoppped;
				TeamId originalTeamId = info.agentNegotiationTeamId;
				info.agentNegotiationTeamId = new TeamId(0, 0);
				info.agentNegotiationStartLeagueId = 0;
				info.agentNegotiationEndWeek = new WeekOfYear (0, 0);
				SetDirty ();
				if (OnStoppedAgentNegotiation != null) {
					OnStoppedAgentNegotiation(originalTeamId);
				}
			}
			return result;
		}

		/// <summary>
		/// Completes a negotiation with the given team even when the agent was negotiating another
		/// team or none. Any ongoing negotiation is reset, and in GenerateOfferInNextOffserWindow
		/// mode the team is appended to agentNegotiatedOffers without a duplicate check.
		/// OnCompletedAgentNegotiation always fires with teamId.
		/// </summary>
		public void ImmediateNegotiation (TeamId teamId, CompletedNegotiationMode completedMode)
		{
			if (completedMode == CompletedNegotiationMode.AlreadyGeneratedOffer) {
				if (info.agentNegotiationTeamId.teamId != 0) {
					info.agentNegotiationTeamId = new TeamId(0, 0);
					info.agentNegotiationStartLeagueId = 0;
					info.agentNegotiationEndWeek = new WeekOfYear (0, 0);
					SetDirty ();
				}
				if (OnCompletedAgentNegotiation != null) {
					OnCompletedAgentNegotiation(teamId);
				}
			}
			else {
				info.agentNegotiatedOffers.Add (teamId);
				if (info.agentNegotiationTeamId.teamId != 0) {
					info.agentNegotiationTeamId = new TeamId(0, 0);
					info.agentNegotiationStartLeagueId = 0;
					info.agentNegotiationEndWeek = new WeekOfYear (0, 0);
					SetDirty ();
				}

				if (OnCompletedAgentNegotiation != null) {
					OnCompletedAgentNegotiation(teamId);
				}
			}
		}

		/// <summary>
		/// No check is made that a negotiation is running: with none, the zero team id is reported
		/// and, in the queueing mode, appended to agentNegotiatedOffers.
		/// </summary>
		public void CompletedNegotiation (CompletedNegotiationMode completedMode)
		{
			if (completedMode == CompletedNegotiationMode.AlreadyGeneratedOffer) {
				TeamId originalTeamId = info.agentNegotiationTeamId;
				info.agentNegotiationTeamId = new TeamId(0, 0);
				info.agentNegotiationStartLeagueId = 0;
				info.agentNegotiationEndWeek = new WeekOfYear (0, 0);
				SetDirty ();
				if (OnCompletedAgentNegotiation != null) {
					OnCompletedAgentNegotiation(originalTeamId);
				}
			}
			else {
				TeamId originalTeamId = info.agentNegotiationTeamId;
				info.agentNegotiatedOffers.Add (info.agentNegotiationTeamId);
				info.agentNegotiationTeamId = new TeamId(0, 0);
				info.agentNegotiationStartLeagueId = 0;
				info.agentNegotiationEndWeek = new WeekOfYear (0, 0);
				SetDirty ();
			
				if (OnCompletedAgentNegotiation != null) {
					OnCompletedAgentNegotiation(originalTeamId);
				}
			}
		}

		/// <summary>
		/// Empties the queued offers, marking dirty only when there were some.
		/// </summary>
		public void GeneratedAgentNegotiatedOffers ()
		{
			if (info.agentNegotiatedOffers.Count != 0) {
				info.agentNegotiatedOffers.Clear ();
				SetDirty ();
			}
		}
		
		/// <summary>
		/// Returns true only when the flag actually changed; DisableFriendlyMatch follows the same
		/// rule.
		/// </summary>
		public bool EnableFriendlyMatch()
		{
			if (!info.friendlyMatchEnabled) {
				info.friendlyMatchEnabled = true;
				SetDirty ();
				return true;
			}
			return false;
		}
		
		public bool DisableFriendlyMatch()
		{
			if (info.friendlyMatchEnabled) {
				info.friendlyMatchEnabled = false;
				SetDirty ();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Rejects when adding would exceed inventorySize. Example: size 3 holding 3 ids returns
		/// CantAddNoSpaceLeft. Duplicates are allowed and each takes a slot.
		/// </summary>
		public AddInventoryResult AddInventoryItem(int itemId)
		{
			if (info.inventoryItemsIds.Count + 1 > info.inventorySize)
			{
				return AddInventoryResult.CantAddNoSpaceLeft;
			}
			info.inventoryItemsIds.Add (itemId);
			SetDirty ();
			return AddInventoryResult.Added;
		}
		
		/// <summary>
		/// Removes only the first occurrence of a duplicated id.
		/// </summary>
		public RemoveInventoryResult RemoveInventoryItem(int itemId)
		{
			if (info.inventoryItemsIds.Contains (itemId))
			{
				info.inventoryItemsIds.Remove (itemId);
				SetDirty ();
				return RemoveInventoryResult.Removed;
			}
			return RemoveInventoryResult.CantRemoveNotInInventory;
		}

		public ClearInventoryResult ClearInventory()
		{
			if (info.inventoryItemsIds.Count > 0)
			{
				info.inventoryItemsIds.Clear ();
				SetDirty ();
				return ClearInventoryResult.Cleared;
			}
			return ClearInventoryResult.NotClearedAlreadyEmpty;
		}



		/// <summary>
		/// Assigning ID does not update HashCode, which keeps the value computed from the
		/// constructor's id until HashCode is set separately.
		/// </summary>
		public override string ID
		{
			get
			{
				return info.id;
			}
			set
			{
				info.id = value;
			}
		}

		private int _HashCode;
		public override int HashCode
		{
			get
			{
				return _HashCode;
			}
			set
			{
				_HashCode = value;
			}
		}

		/// <summary>
		/// General change notification raised by most mutators after their specific events, tagged
		/// with the area that changed.
		/// </summary>
		public event Action<PlayerDataChangeType> OnUpdate;
		public event Action<PlayerStat> OnStatUpdate;
		public event Action OnAgeUpdate;
		public event Action OnXpUpdate;
		public event Action<int,int> OnLevelChange;
		public event Action OnMoneyUpdate;
		public event Action OnGoldUpdate;
		public event Action OnHappinessUpdate;
		public event Action OnSponsorsRelationUpdate;
		public event Action OnGirlfriendRelationUpdate;
		public event Action OnEnergyUpdate;
		public event Action OnCreditsUpdate;
		public event Action OnInjuryLevelUpdate;
		/// <summary>
		/// Raised with the new HasHealthToPlay value and the reason, only when that value flips.
		/// </summary>
		public event Action<bool,ReasonHasHealthToPlayChanged> OnHasHealthToPlayChange;
		public event Action<PlayerFootballSkill> OnFootballSkillUpdate;
		public event Action OnPowerUpdate;
		public event Action OnControlUpdate;
		public event Action OnTechniqueUpdate;
		public event Action OnEnduranceUpdate;
		public event Action OnVisionUpdate;
		public event Action OnPowerFeatUpdate;
		public event Action OnControlFeatUpdate;
		public event Action OnTechniqueFeatUpdate;
		public event Action OnEnduranceFeatUpdate;
		public event Action OnVisionFeatUpdate;
		public event Action OnNameUpdate;
		public event Action OnSurnameUpdate;
		public event Action OnShirtNumUpdate;
		public event Action OnRoleUpdate;
		public event Action<PlayerLookElement> OnLookUpdate;
		public event Action OnEyesColorUpdate;
		public event Action OnHairColorUpdate;
		public event Action OnSkinColorUpdate;
		public event Action OnHeadTypeUpdate;
		public event Action OnHairStyleUpdate;
		public event Action OnHeightUpdate;
		public event Action OnMusclesUpdate;
		public event Action<PlayerStaffElement> OnStaffUpdate;
		public event Action OnPhysiotherapistUpdate;
		public event Action OnPersonalTrainerUpdate;
		public event Action OnPersonalCoachUpdate;
		public event Action OnPressAgentUpdate;
		public event Action OnMentorUpdate;
		public event Action OnPersonalCoachRankUpdate;
		public event Action OnPersonalTrainerRankUpdate;

		/// <summary>
		/// Area tag passed to OnUpdate.
		/// </summary>
		public enum PlayerDataChangeType
		{
			Personal			= 1,
			ShirtNum,
			Stats,
			FootballSkills,
			Staff,
			Effects,
			Statistics,
			Role,
			Look,
			Items,
			Consumables,
			Sponsors,
		}

		public enum PlayerLookElement
		{
			EyesColor			= 1,
			HairColor,
			SkinColor,
			HeadType,
			HairStyle,
			Height,
			Muscles,
		}

		public enum PlayerStaffElement
		{
			Physiotherapist		= 0,
			PersonalTrainer,
			PersonalCoach,
			PressAgent,
			Mentor,
		}

		public class PlayerDataChange
		{
			private PlayerDataChangeType type;
		}

		public class PlayerDataChangeStat : PlayerDataChange
		{
			private PlayerStat stat;
		}

		/// <summary>
		/// Tag passed to OnStatUpdate; ApplyData(PlayerStats) clamps the ranges noted below, and
		/// the money and gold modifiers cap those two at 99999999.
		/// </summary>
		public enum PlayerStat
		{
			Xp						= 1,
			Age,
			Money,
			Gold,	
			Happiness,				// 0 to 100. If too low the player can loose concentration and have a bad training report
			SponsorsRelation,		// 0 to 100. If too low the player can be kicked from the sponsor
			GirlfriendRelation,		// 0 to 100. If too low the player can have problems in the team because of family problems
			Energy,					// 0 to 100. The main parameter that determines the performance of the football player
			Credits,				// 0 to 10. Each match give credits which are needed by the player to quick "play" in a match
			InjuryLevel,			// 0 to 30, 1 day per each. 0 for not injured
		}

		/// The values stored in the Player data. These are a SUBSET of the
		/// Main Player JSON file, but no additional fields are accepted.
		public struct PlayerDataInfo
		{
			public PlayerType type;
			public string id;
			public string name;
			public string surname;
			public int shirtNum;
			public int countryId;

			/// The role, which is a grouping of different roles in
			/// different positions
			/// 
			/// NOTE: Not stored but a reflection of role amalgamated
			/// in positions
			public PlayerMacroRole role;
			
			/// The satistics of this player
			/// 
			/// NOTE: Not stored but a reflection of stats
			/// stored at the "Stats" root tag
			public PlayerStats stats;
			
			/// The player football skills
			/// 
			/// NOTE: Not stored but a reflection of footballSkills
			/// stored at the "FootballSkills" root tag
			public FootballSkillsData footballSkills;

			/// Train levels of the skills
			public int[] skillsTrainLevel;

			/// IDs of the trainings already taken to prevent repeating
			public List<int> completedTrainings;

			/// The staff related to the player
			/// 
			/// NOTE: Not stored but a reflection of staff
			/// stored at the "Staff" root tag
			public PlayerStaffData staff;
			
			/// The look charactestics of the player
			/// 
			/// NOTE: Not stored but a reflection of look
			/// stored at the "Look" root tag
			public PlayerLookData look;
			
			/// The effects the player has been suffered
			/// 
			/// NOTE: Not stored but a reflection of effects
			/// stored at the "Effects" root tag
			public PlayerEffects effects;

			/// Which items the player owns
			/// 
			/// NOTE: Not a direct reflection as it doesn't store
			/// prices nor values
			public List<PurchasedPlayerItem> itemsIds;

			/// Which sponsors the player have
			/// 
			/// NOTE: Not a direct reflection as it doesn't store
			/// relations with team
			public List<int> sponsorsIds;

			/// This is a temporary storage for consumables the player
			/// has purchased at some point, but may not have spent yet.
			/// Remember that some items can be used over a period of time,
			/// like when playing many matches.
			public Dictionary<ConsumableType, List<PlayerConsumable>> consumables;

			/// The statistics of the player depending its role and
			/// whether is real, career, or remote player
			/// 
			/// NOTE: Not stored but a reflection of farious statistics
			/// stored as player --> statistics
			public IDictionary<GameModeCategory, PlayerCategoryStatistics> statistics;
			
			/// The statistics of the player depending in which club he played
			/// 
			/// NOTE: Not stored but a reflection of a separate player
			/// file for each team's statistics
			public List<List<PlayerInTeamYearStatistics>> clubsYearsStatistics;

			/// The statistics depending on competition
			public List<PlayerCompetitionStatistics> competitionsStatistics;

			/// Which sanctions this player has as it is a career player
			/// 
			/// NOTE: This saves from: sanctions --> bans
			public Dictionary<int, ConfederationSanction> sanctions;

			/// The rest of the info is not available from the JSON file
			/// nor is saved into any file. It's used internally
			public List<PlayerContractData.PlayerContractDataInfo> teamsContracts;

			/// Work in progress while completing the contracts
			/// used internally
			public List<int> negotiatingLeagues;

			/// Out of scope comp inst awards cannot contribute to the player awards
			/// So let's make sure we don't get any re-awards on the same competition
			/// instances, this is used internally
			public List<CompetitionInstanceId> outOfScopeCompInsts;

			/// Challenge data internally used
			public ChallengeType currentChallenge;
			/// <summary>
			/// Set by StartNewChallenge and left unchanged by ClearChallenge.
			/// </summary>
			public int currentlChallengeNumLevels;
			public int currentChallengeLevel;
			public int currentChallengePrize;
			
			/// How many available negotiations remain, only used
			/// internally
			public int availableNegotiations;

			/// The last week of possible agent negotiation, after this week the negotiation will
			/// automatically cancelled
			public WeekOfYear agentNegotiationEndWeek;

			/// The team the agent is negotiating, only valid if availableNegotiations is 0
			public TeamId agentNegotiationTeamId;

			/// The league the agent started negotiating
			public int agentNegotiationStartLeagueId;

			/// The list of available agent negotiations that the user can still check
			public List<TeamId> agentNegotiatedOffers;

			/// Controls whether the player will play a match even if
			/// the user hasn't convoked him
			public bool friendlyMatchEnabled;

			/// The max size of the consumable inventory
			public int inventorySize;

			/// The id of the items contained on the consumable inventory
			/// to be used when equiping an item and it has to get unequiped
			/// from the current equiped, or if it has no equiped any
			/// similar item
			public List<int> inventoryItemsIds;
		}
		
		/// <summary>
		/// Read-only duplicate of ID.
		/// </summary>
		public string Id
		{
			get
			{
				return info.id;
			}
		}
		
		/// <summary>
		/// CPU players set globalDirty rather than calling SetDirty; every other type goes through
		/// SetDirty, which only flags Main players. OnNameUpdate and then OnUpdate(Personal) fire
		/// on every assignment, even an unchanged one.
		/// </summary>
		public string Name
		{
			get
			{
				return info.name;
			}
			set
			{
				info.name = value;
				if (info.type == PlayerType.CPU) {
					globalDirty = true;
				}
				else {
					SetDirty ();
				}
				NotifyUpdate (OnNameUpdate, PlayerDataChangeType.Personal);
			}
		}
		
		public string Surname
		{
			get
			{
				return info.surname;
			}
			// Same dirty and notification rules as Name, with OnSurnameUpdate.
			set
			{
				info.surname = value;
				if (info.type == PlayerType.CPU) {
					globalDirty = true;
				}
				else {
					SetDirty ();
				}
				NotifyUpdate (OnSurnameUpdate, PlayerDataChangeType.Personal);
			}
		}
		
		public int ShirtNum
		{
			get
			{
				return info.shirtNum;
			}
			// Same rules as Name, but notifies with PlayerDataChangeType.ShirtNum.
			set
			{
				info.shirtNum = value;
				if (info.type == PlayerType.CPU) {
					globalDirty = true;
				}
				else {
					SetDirty ();
				}
				NotifyUpdate (OnShirtNumUpdate, PlayerDataChangeType.ShirtNum);
			}
		}

		public ChallengeType CurrentChallenge
		{
			get
			{
				return info.currentChallenge;
			}
		}

		public int CurrentChallengeNumLevels
		{
			get
			{
				return info.currentlChallengeNumLevels;
			}
		}

		public int CurrentChallengeLevel
		{
			get
			{
				return info.currentChallengeLevel;
			}
		}

		public int CurrentChallengePrize
		{
			get
			{
				return info.currentChallengePrize;
			}
		}
		
		public int CountryId
		{
			get
			{
				return info.countryId;
			}
		}
		
		public PlayerMacroRole Role
		{
			get
			{
				return info.role;
			}
			// Role changes go through SetDirty for every player type and always notify.
			set
			{
				info.role = value;
				SetDirty ();
				NotifyUpdate (OnRoleUpdate, PlayerDataChangeType.Role);
			}
		}
		
		/// <summary>
		/// Writes belong in ApplyData(PlayerStats) and the Apply*Modifier methods, which clamp
		/// values and raise events.
		/// </summary>
		public PlayerStats Stats
		{
			get
			{
				return info.stats;
			}
		}
		
		public FootballSkillsData FootballSkills
		{
			get
			{
				return info.footballSkills;
			}
		}

		/// <summary>
		/// Returns the stored array itself, not a copy, so writes into it bypass SetDirty.
		/// </summary>
		public int[] SkillsTrainLevel
		{
			get
			{
				return info.skillsTrainLevel;
			}
		}

		/// <summary>
		/// Returns a copy; the list properties below are copied the same way, except
		/// NegotiatingLeagues' setter, which stores the given list.
		/// </summary>
		public List<int> CompletedTrainings
		{
			get
			{
				return new List<int>(info.completedTrainings);
			}
		}

		public PlayerEffects Effects
		{
			get
			{
				return info.effects;
			}
		}

		public PlayerType Type
		{
			get
			{
				return info.type;
			}
		}
		
		public PlayerLookData Look
		{
			get
			{
				return info.look;
			}
		}
		
		public PlayerStaffData Staff
		{
			get
			{
				return info.staff;
			}
		}

		/// <summary>
		/// The getter returns a copy; the setter stores the given list itself and marks dirty.
		/// </summary>
		public List<int> NegotiatingLeagues
		{
			get
			{
				return new List<int>(info.negotiatingLeagues);
			}
			set {
				info.negotiatingLeagues = value;
				SetDirty ();
			}
		}

		public List<CompetitionInstanceId> OutOfScopeCompInsts
		{
			get
			{
				return new List<CompetitionInstanceId>(info.outOfScopeCompInsts);
			}
		}

		/// <summary>
		/// True when uninjured or while an ice spray is active; ApplyData for stats and for effects
		/// watch this value to raise OnHasHealthToPlayChange.
		/// </summary>
		public bool HasHealthToPlay
		{
			get
			{
				bool iceSprayIsEnough = true;
				return ((info.stats.injuryLevel == 0) || (info.effects.iceSpray == iceSprayIsEnough));
			}
		}

		public List<PlayerContractData.PlayerContractDataInfo> TeamsContracts
		{
			get
			{
				return new List<PlayerContractData.PlayerContractDataInfo>(info.teamsContracts);
			}
		}
		
		/// <summary>
		/// Values are clamped to 0 or 1 and dirty is marked only on change. Example: assigning 5
		/// stores 1.
		/// </summary>
		public int AvailableNegotiations
		{
			get {
				return info.availableNegotiations;
			}
			set {
				int newValue = Mathf.Clamp(value, 0, 1);
				if (newValue != info.availableNegotiations) {
					info.availableNegotiations = newValue;
					SetDirty();
				}
			}
		}

		public bool FriendlyMatchEnabled
		{
			get
			{
				return info.friendlyMatchEnabled;
			}
		}

		public WeekOfYear AgentNegotiationEndTime
		{
			get
			{
				return info.agentNegotiationEndWeek;
			}
		}

		public TeamId AgentNegotiationTeamId
		{
			get
			{
				return info.agentNegotiationTeamId;
			}
		}

		public int AgentNegotiationStartLeagueId
		{
			get
			{
				return info.agentNegotiationStartLeagueId;
			}
		}

		/// <summary>
		/// null when no negotiation runs; otherwise the team is fetched through
		/// ManagementDataManager with TeamNotFoundReaction.LoadTeamsAsset.
		/// </summary>
		public Team AgentNegotiationTeam
		{
			get
			{
				if (info.agentNegotiationTeamId.teamId == 0) {
					return null;
				}
				return ManagementDataManager.GetInstance ().GetTeamById (info.agentNegotiationTeamId,
				                                                         TeamNotFoundReaction.LoadTeamsAsset);
			}
		}

		public bool AgentIsNegotiating
		{
			get
			{
				return (info.agentNegotiationTeamId.teamId != 0);
			}
		}

		/// <summary>
		/// Lowering the size does not trim inventoryItemsIds; it only blocks further adds while the
		/// list is at or above the new size.
		/// </summary>
		public int InventorySize
		{
			get
			{
				return info.inventorySize;
			}
			set
			{
				info.inventorySize = value;
				SetDirty ();
			}
		}

		public List<TeamId> AgentNegotiatedOffers
		{
			get
			{
				return new List<TeamId>(info.agentNegotiatedOffers);
			}
		}
		
		public List<int> InventoryItemsIds
		{
			get
			{
				return new List<int>(info.inventoryItemsIds);
			}
		}
	}
}
