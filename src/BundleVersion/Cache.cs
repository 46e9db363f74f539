/*
 * Records in PlayerPrefs the bundle version string hardcoded in Update and reports whether the
 * stored one matches it; Check only reads, while Update writes and then re-checks.
 */
using UnityEngine;
using System;

namespace BundleVersion
{
	public static class Cache 
	{
		private const string PPREF_BUNDLE_VERSION = "PPREF_BUNDLE_VERSION";
		private static string ReadVersion()
		{
			return PlayerPrefs.HasKey( PPREF_BUNDLE_VERSION ) ? PlayerPrefs.GetString( PPREF_BUNDLE_VERSION ) : string.Empty;
			
		}
		
		private static void WriteVersion( string version )
		{
			PlayerPrefs.SetString( PPREF_BUNDLE_VERSION, version );
		}
		
		public static CacheStatus Check()
		{
			string version = ReadVersion();
			// Any other stored string, or no key at all, counts as not updated.
			if ( "2.31".Equals( version ) && version != string.Empty )
			{
				return CacheStatus.CacheUpdated;
			}
			else
			{
				return CacheStatus.CacheNotUpdated;
			}
		}
		
		public static CacheStatus Update()
		{
			WriteVersion( "2.31" );
			return Check();
		}
	}

}
