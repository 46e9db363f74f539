/*
 * Tracks one purchased item by its database id, either already owned or still being bought until
 * endPurchaseTime. Equality, hashing and the == operator compare only the id. So two records with
 * the same id but a different status or count are equal.
 */
using System;
using UnityEngine;

namespace FootballManagement
{
	// Un objeto comprado.
	public class PurchasedPlayerItem
	{
		public int id; //!< Id del item db del que es.
		public PlayerItemOwnershipStatus status; //!< Estado de posesion del objeto.
		public long endPurchaseTime; //!< Momento, en segundos, en el que termina la compra.
		public int numOwned;
		public bool equipped; //!< Si el objeto esta equipado.
		public int numUsesLeft;

		/// <summary>
		/// In both constructors, numOwned, numUsesLeft and equipped keep their defaults of 0 and
		/// false.
		/// </summary>
		public PurchasedPlayerItem(int id)
		{
			this.id = id;
			this.status = PlayerItemOwnershipStatus.Owned;
			this.endPurchaseTime = 0;
		}

		public PurchasedPlayerItem(int id, long endPurchaseTime)
		{
			this.id = id;
			this.status = PlayerItemOwnershipStatus.Purchasing;
			this.endPurchaseTime = endPurchaseTime;
		}

		public long SecondsLeft
		{
			get
			{
				if (status == PlayerItemOwnershipStatus.Purchasing)
				{
					// endPurchaseTime must be in the same unit, whole seconds of local
					// DateTime.Now ticks. An end time already passed is clamped to 0, and owned
					// items always report 0.
					long ticksNowS = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
					if (endPurchaseTime -ticksNowS < 0 ) return 0;
					return endPurchaseTime - ticksNowS;
				}
				return 0;
			}
		}

		public bool IsPurchasing
		{
			get { return status == PlayerItemOwnershipStatus.Purchasing; }
		}
		
		#region IEquatable<Event> implementation
		public override bool Equals (object obj)
		{
			if (obj == null) {
				return false;
			}
			if (obj is PurchasedPlayerItem) {
				PurchasedPlayerItem item = (PurchasedPlayerItem)obj;
				return Equals (item);
			}
			// A boxed int is compared with the id, so an item equals its own numeric id.
			if (obj is int) {
				int itemId = (int)obj;
				return Equals (itemId);
			}
			return false;
		}

		/// <summary>
		/// item must be non-null here; the == operator handles nulls instead.
		/// </summary>
		public bool Equals (PurchasedPlayerItem item)
		{
			return this.id.Equals (item.id);
		}
		
		public bool Equals (int itemId)
		{
			return this.id.Equals(itemId);
		}

		public override int GetHashCode()
		{
			return id.GetHashCode();
		}
		#endregion 
		
		#region == and != overloads
		public static bool operator == (PurchasedPlayerItem it1, PurchasedPlayerItem it2)
		{
			if (ReferenceEquals (it1, it2)) {
				return true;
			}			
			if (((object)it1 == null) || ((object)it2 == null)) {
				return false;
			}
			return it1.id.Equals(it2.id);
		}
		
		public static bool operator != (PurchasedPlayerItem it1, PurchasedPlayerItem it2)
		{
			return !(it1 == it2);
		}
		#endregion		
	}
}
