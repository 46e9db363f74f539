/*
 * Specializes ProfilesCache to fetch random profiles, optionally leaving out one profile given at
 * construction and reused by the parameterless RetrieveProfiles.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer
{
	public class RandomProfilesCache : ProfilesCache
	{
		private Policy.P_RetrieveRandomProfiles _policyRetrieveRandomProfiles;
		private Profile _excludeProfile;

		public RandomProfilesCache(Profile excludeProfile) : base(new SessionAuth()) 
		{
			_excludeProfile = excludeProfile;
		}

		public RandomProfilesCache() : base(new SessionAuth()) 
		{
			_excludeProfile = null;
		}

		/// <summary>
		/// Assigns the same three policies whatever auth is passed, without calling the base
		/// method: random retrieval gets the _Exec variant, while retrieve and sync get _NoExec.
		/// </summary>
		public override void SetAuth (SessionAuth auth)
		{
			_policyRetrieveRandomProfiles = new Policy.P_RetrieveRandomProfiles_Exec();
			_policyRetrieveProfiles = new Policy.P_RetrieveProfiles_NoExec();
			_policySyncProfile = new Policy.P_SyncProfile_NoExec();
		}

		public void RetrieveProfiles(Profile excludeProfile, Action<List<Profile>> callback = null, Action<MultiplayerCommandError, string> callbackError = null)
		{
			_policyRetrieveRandomProfiles.GetProfiles(excludeProfile, 
				new Action<List<Profile>>[]{ HandleOnRetrieveProfiles, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnRetrieveProfilesError, callbackError }
			);
		}

		/// <summary>
		/// Hides the base parameterless RetrieveProfiles, so calls through a RandomProfilesCache
		/// reference use the stored exclusion profile, which is null after the parameterless
		/// constructor.
		/// </summary>
		public void RetrieveProfiles(Action<List<Profile>> callback = null, Action<MultiplayerCommandError, string> callbackError = null)
		{
			RetrieveProfiles(_excludeProfile, callback, callbackError);
		}
	}
}
