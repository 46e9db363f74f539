/*
 * Static key/value store shared by the life event code. Entries are indexed by each key's string
 * hash, and a parallel list keeps the original strings for GetAllKeys.
 */
using System.Collections.Generic;

namespace LifeEvents
{
	public class LifeEventsCache
	{
		private static List<string> keys = new List< string >();
		private static Dictionary< int, object > cache = new Dictionary< int, object >();
		
		public static void SetKey( string key, object val = null )
		{
			int k = key.GetHashCode();
			// A new key goes into both collections; an existing one only has its value replaced.
			if ( !cache.ContainsKey( k ) )
			{
				keys.Add( key );
				cache.Add( k, val );
			}
			else
				cache[ k ] = val;
		}
		
		public static void UnsetKey( string key )
		{
			int k = key.GetHashCode();
			if ( cache.ContainsKey( k ) )
			{
				keys.Remove( key );
				cache.Remove( k );
			}
		}
		
		public static void UnsetKey( string[] keys )
		{
			for ( int i = 0 ; i < keys.Length ; ++i )
			 	UnsetKey( keys[ i ] );
		}
		
		public static bool KeyExists( string key )
		{
			return cache.ContainsKey( key.GetHashCode() );
		}
		
		public static void Clear()
		{
			keys.Clear();
			cache.Clear();
		}
		
		public static object GetKey( string key )
		{
			// Returns null for a missing key, the same as for a key stored with null.
			if ( KeyExists( key ) )
				return cache[ key.GetHashCode() ];
			return null;
		}
		
		public static string[] GetAllKeys()
		{
			return keys.ToArray();
		}
	}
}
