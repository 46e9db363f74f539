/*
 * Wraps one country's data in a CountryDataInfo struct, with read-only properties plus settable
 * ID, HashCode and Name. IffhsModified is derived once, at construction. Name and ApplyData set
 * the inherited dirty flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
	/// <summary> Datos generales de un pais que pueden cambiar con el tiempo. </summary>
	public class CountryData: IItemHash
	{
		public struct CountryDataInfo
		{
			public string id;
			public string name;
			public FootballConfederation confederation;
			public CountryZone zone;
			public float confederationRanking;
			public float tormetroWorldRanking;
			public int iffhs; //!< Su ranking segun iffhs.
			public List<FootballConfederation> confederationsScope;
		}

		CountryDataInfo info;
		private int _HashCode;
		int iffhsModified;


		public CountryData(CountryDataInfo init)
		{
			info = init;
			// The id must be non-null for its hash to be taken.
			_HashCode = info.id.GetHashCode();

			// Integer division, then a floor of 1: iffhs 10 gives 3, while iffhs 2 gives 0 and is
			// raised to 1. ApplyData does not recompute this value.
			iffhsModified = Mathf.Max( 1, info.iffhs / 3);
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
		
		public FootballConfederation Confederation
		{
			get{ return info.confederation; }
		}

		public CountryZone Zone
		{
			get { return info.zone; }
		}
		
		public float ConfederationRanking
		{
			get { return info.confederationRanking; }
		}
		
		public float TormetroWorldRanking
		{
			get { return info.tormetroWorldRanking; }
		}
		
		public int Iffhs
		{
			get { return info.iffhs; }
		}
		
		public int IffhsModified
		{
			get { return iffhsModified; }
		}
		    
		public List<FootballConfederation> ConfederationsScope
		{
			// Copy per read, so the stored list cannot be changed through it. A null scope list
			// makes the copy throw.
			get{ return new List<FootballConfederation>( info.confederationsScope ); }
		}


		public void ApplyData(CountryDataInfo newInfo)
		{
			info = newInfo;
			dirty = true;
		}

	}
}
