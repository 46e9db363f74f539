/*
 * Wraps a server turn and keeps a local list of Slot objects rebuilt from it, answering questions
 * about who has joined, played or resigned. Per-profile questions look up a slot in the local list
 * by profile id, while every count is read from the server turn through GetSlotsCountByStatus.
 * Those two sources only agree after DecodeObject has rebuilt the list from the current server
 * turn.
 */
using System.Collections.Generic;

namespace Multiplayer
{
	public class Turn : LocalShallowObject<ServerTurn>
	{
		private List<Slot> _slots;

		public Turn( ServerTurn serverTurn )
			: base( serverTurn )
		{ }

		private ServerTurn serverTurn
		{
			get { return serverObject; }
			set { serverObject = value; }
		}

		protected override void Init( ServerTurn obj )
		{
			// The slot list is created here, so UpdateSlots and every lookup need Init to have run
			// first.
			_slots	= new List<Slot>();
		}

		public override void DecodeObject()
		{
			UpdateSlots( serverTurn );
		}

		private void UpdateSlots( ServerTurn serverTurn )
		{
			// The list is cleared first, so decoding again replaces the slots rather than
			// appending duplicates, leaving exactly slotsCount entries.
			_slots.Clear();

			for ( int slotIndex = 0; slotIndex < serverTurn.slotsCount; slotIndex++ )
			{
				ServerSlot serverSlot = serverTurn.GetSlotByIndex( slotIndex );
				Slot localSlot = new Slot( serverSlot );
				_slots.Add( localSlot );
			}
		}


		public Slot GetSlotByProfileId( string profileId )
		{
			// The search is linear and returns the first slot whose profileId matches. It returns
			// null when no slot matches, and every per-profile check below treats that null as
			// false.
			for ( int slotIndex = 0; slotIndex < _slots.Count; slotIndex++ )
			{
				if ( _slots[slotIndex].profileId == profileId )
				{
					return _slots[slotIndex];
				}
			}

			return null;
		}

		public Slot GetSlotByIndex( int index )
		{
			if ( index >= 0 && index < _slots.Count )
				return _slots[index];
			else
				return null;
		}

		public int slotsCount
		{
			get { return _slots.Count; }
		}

		public bool IsJoinedBy( Profile profile )
		{
			return IsJoinedBy( profile.serverId );
		}

		public bool IsJoinedBy( string profileId )
		{
			Slot slot = GetSlotByProfileId( profileId );
			return slot != null ? ( slot.status == ServerSlotStatus.ACTIVE || slot.status == ServerSlotStatus.UPDATED ) : false;
		}

		public bool IsResignedBy( Profile profile )
		{
			return IsResignedBy( profile.serverId );
		}

		public bool IsResignedBy( string profileId )
		{
			Slot slot = GetSlotByProfileId( profileId );
			return slot != null ? ( slot.status == ServerSlotStatus.RESIGNED ) : false;
		}

		public int GetSlotsCountByStatus( ServerSlotStatus status )
		{
			// Counts come from the server turn, not from the local slot list, so they can differ
			// from the list until DecodeObject runs again.
			return serverTurn.GetSlotsCountByStatus( status );
		}


		public bool IsJoinableBy( Profile profile )
		{
			return profile.serverCompliant && !IsJoinedBy( profile );
		}

		public bool IsResignableBy( Profile profile )
		{
			return profile.serverCompliant && !IsResignedBy( profile );
		}

		public bool IsPlayedBy( Profile profile )
		{
			// A profile with no slot is treated as not played, so IsPlayableBy returns true for
			// it.
			Slot slot = GetSlotByProfileId( profile.serverId );
			return slot != null ? ( slot.status == ServerSlotStatus.UPDATED ) : false;
		}

		public bool IsPlayable()
		{
			// A turn is playable while some slot is neither updated nor resigned. For example,
			// with 3 slots, 1 updated and 1 resigned, 3 > 2 gives true; with a second slot
			// updated, 3 > 3 gives false.
			return ( status == ServerTurnStatus.ACTIVE || status == ServerTurnStatus.RUNNING ) && slotsCount > ( GetSlotsCountByStatus( ServerSlotStatus.UPDATED ) + GetSlotsCountByStatus( ServerSlotStatus.RESIGNED ) );
		}

		public bool IsLastPlayer( Profile profile )
		{
			Slot slot = GetSlotByProfileId( profile.serverId );
			// The profile's slot must be ACTIVE and be the only ACTIVE slot in the turn; a WAITING
			// slot does not count as active.
			return slot != null ? ( slot.status == ServerSlotStatus.ACTIVE && activeSlots == 1 ) : false;
		}

		public bool IsCloseable()
		{
			// A turn can close once every slot is updated or resigned. For example, 2 slots with 1
			// updated and 1 resigned gives 2 == 2, which is true.
			return ( status == ServerTurnStatus.ACTIVE || status == ServerTurnStatus.RUNNING ) && slotsCount == playedSlots;
		}

		public bool IsPlayableBy( Profile profile )
		{
			return !IsPlayedBy( profile );
		}

		public bool ForfaitWinBy( Profile profile )
		{
			Slot slot = GetSlotByProfileId( profile.serverId );

			// For example, with 3 slots where this profile is ACTIVE and the other 2 are RESIGNED,
			// activeSlots is 1 and resignedSlots is 2, which equals 3 - 1, so the result is true.
			// One remaining WAITING slot would make it false.
			return slot != null && ( slot.status == ServerSlotStatus.ACTIVE || slot.status == ServerSlotStatus.UPDATED ) && activeSlots == 1 && resignedSlots == ( slotsCount - 1 );

		}

		public int playedSlots
		{
			get { return GetSlotsCountByStatus( ServerSlotStatus.UPDATED ) + GetSlotsCountByStatus( ServerSlotStatus.RESIGNED ); }
		}

		public int activeSlots
		{
			get { return GetSlotsCountByStatus( ServerSlotStatus.ACTIVE ); }
		}

		public int updatedSlots
		{
			get { return GetSlotsCountByStatus( ServerSlotStatus.UPDATED ); }
		}

		public int resignedSlots
		{
			get { return GetSlotsCountByStatus( ServerSlotStatus.RESIGNED ); }
		}

		public int waitingSlots
		{
			get { return GetSlotsCountByStatus( ServerSlotStatus.WAITING ); }
		}

		public string turnId
		{
			get { return serverTurn.id; }
		}

		public ServerTurnStatus status
		{
			get { return serverTurn.status; }
		}

		public string creationDate
		{
			get { return serverTurn.created; }
		}

		public string lastUpdatedDate
		{
			get { return serverTurn.updated; }
		}
	}
}
