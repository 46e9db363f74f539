/*
 * Keeps a local list of profiles and runs profile lookups and sync through policy objects, which
 * three Configure overrides choose according to the kind of session. Each call gives its policy a
 * success array and an error array, each holding a protected handler first and the caller's
 * optional callback second. The retrieval handler appends results and raises OnProfilesRetrieved;
 * the sync handler replaces entries by serverId and raises OnProfileSynced. Both error handlers
 * raise their own event and then OnError. The policy fields and handlers are protected so a
 * subclass can reuse them.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer
{
	public class ProfilesCache : SessionAuthHolder 
	{
		private List<Profile> _profiles;

		protected Policy.P_QueryProfiles _policyQueryProfiles;		// global profiles query policy
		protected Policy.P_QueryRandomProfiles _policyQueryRandomProfiles;		// global random profiles query policy
		protected Policy.P_RetrieveProfiles _policyRetrieveProfiles;
		protected Policy.P_SyncProfile _policySyncProfile;

		public ProfilesCache() : this(new SessionAuth()) { }
		/// <summary>
		/// Builds the session from the player's facebookId alone.
		/// </summary>
		public ProfilesCache(Player player) : this(new SessionAuth(player.facebookId)) { }
		public ProfilesCache(SessionAuth auth) : base(auth) 
		{
			_profiles = new List<Profile>();
		}

		public event Action<MultiplayerCommandError, string> OnError;
		//* Profiles Retrieve and Sync*//
		public event Action<List<Profile>> OnProfilesRetrieved;
		public event Action<List<Profile>> OnProfileSynced;
		public event Action<MultiplayerCommandError, string> OnProfileSyncError;
		public event Action<MultiplayerCommandError, string> OnProfilesRetrieveError;

		/// <summary>
		/// Anonymous sessions use the _Exec variant for query and random query, and _NoExec for
		/// sync and retrieve.
		/// </summary>
		protected override void ConfigureAnonymousAuth ()
		{
			_policySyncProfile = new Policy.P_SyncProfile_NoExec();
			_policyQueryProfiles = new Policy.P_QueryProfiles_Exec();	
			_policyQueryRandomProfiles = new Policy.P_QueryRandomProfiles_Exec();
			_policyRetrieveProfiles = new Policy.P_RetrieveProfiles_NoExec();
		}

		/// <summary>
		/// Unauthorized sessions differ from anonymous ones only in getting the _Exec variant for
		/// retrieve.
		/// </summary>
		protected override void ConfigureUnauthorizedAuth ()
		{
			_policySyncProfile = new Policy.P_SyncProfile_NoExec();
			_policyQueryProfiles = new Policy.P_QueryProfiles_Exec();	
			_policyQueryRandomProfiles = new Policy.P_QueryRandomProfiles_Exec();

			_policyRetrieveProfiles = new Policy.P_RetrieveProfiles_Exec();
		}
		
		/// <summary>
		/// Authorized sessions use _Exec for all four policies.
		/// </summary>
		protected override void ConfigureAuthorizedAuth ()
		{
			_policySyncProfile = new Policy.P_SyncProfile_Exec();
			_policyQueryProfiles = new Policy.P_QueryProfiles_Exec();	
			_policyQueryRandomProfiles = new Policy.P_QueryRandomProfiles_Exec();

			_policyRetrieveProfiles = new Policy.P_RetrieveProfiles_Exec();
		}
		//Clear cache//
		public void Clear()
		{
			_profiles.Clear();
		}
		//* Profiles Retrieval Routines *//
		public void QueryRandomProfiles(string excludeProfileId, string level, Action<List<Profile>> callback = null, Action<MultiplayerCommandError, string> callbackError = null)
		{
			_policyQueryRandomProfiles.GetProfiles(excludeProfileId, level, 
				new Action<List<Profile>>[]{ HandleOnRetrieveProfiles, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnRetrieveProfilesError, callbackError });
		}
		
		public void QueryProfiles(string playerId, string profileId, string facebookId, string level, Action<List<Profile>> callback = null, Action<MultiplayerCommandError, string> callbackError = null)
		{			
			_policyQueryProfiles.GetProfiles(playerId, profileId, facebookId, level,  
				new Action<List<Profile>>[]{ HandleOnRetrieveProfiles, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnRetrieveProfilesError, callbackError });
		}

		/// <summary>
		/// Picks its path by auth.valid: a valid session goes through the retrieve policy with the
		/// whole auth; otherwise the query policy is asked for profiles matching auth.facebookId,
		/// with the other three filters null. Both paths share the same handlers, so subscribers
		/// see the same events from either path.
		/// </summary>
		public void RetrieveProfiles(Action<List<Profile>> callback = null, Action<MultiplayerCommandError, string> callbackError = null)
		{
			if(auth.valid){
				_policyRetrieveProfiles.GetProfiles(auth,
					new Action<List<Profile>>[]{ HandleOnRetrieveProfiles, callback},
					new Action<MultiplayerCommandError, string>[]{ HandleOnRetrieveProfilesError, callbackError }
				);
			}else{
				_policyQueryProfiles.GetProfiles(null, null, auth.facebookId, null,  
					new Action<List<Profile>>[]{ HandleOnRetrieveProfiles, callback},
					new Action<MultiplayerCommandError, string>[]{ HandleOnRetrieveProfilesError, callbackError }
				);
			}
		}

		public void SyncProfile(Profile profile, Action<List<Profile>> callback = null, Action<MultiplayerCommandError, string> callbackError = null)
		{
			_policySyncProfile.SyncProfile(auth, profile,
				new Action<List<Profile>>[]{ HandleOnSyncProfile, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnSyncProfileError, callbackError }
			);
		}
		#region Synchronizing callback functions
		/// <summary>
		/// Appends each received profile in order, without the serverId lookup that StoreInCache
		/// performs, then raises OnProfilesRetrieved with the same list.
		/// </summary>
		protected void HandleOnRetrieveProfiles(List<Profile> profiles)
		{
			for(int i=0;i<profiles.Count;i++){
				_profiles.Add(profiles[i]);
			}
		
			Utils.Raise<List<Profile>>(OnProfilesRetrieved, profiles);
		}
		
		/// <summary>
		/// Sync results go through StoreInCache, so a cached profile with the same serverId is
		/// replaced in place rather than added again.
		/// </summary>
		protected void HandleOnSyncProfile(List<Profile> profiles)
		{
			StoreInCache(profiles);
			Utils.Raise<List<Profile>>(OnProfileSynced, profiles);
		}
		
		protected void HandleOnRetrieveProfilesError(MultiplayerCommandError errType, string errMessage)
		{
			Utils.Raise<MultiplayerCommandError, string>(OnProfilesRetrieveError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnError, errType, errMessage);
		}
		
		protected void HandleOnSyncProfileError(MultiplayerCommandError errType, string errMessage)
		{
			Utils.Raise<MultiplayerCommandError, string>(OnProfileSyncError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnError, errType, errMessage);	
		}
		#endregion
		#region Internal controls
		//* Control cache automatically *//
		private void StoreInCache(List<Profile> profiles)
		{
			for(int i=0;i<profiles.Count;i++){
				StoreInCache(profiles[i]);
			}
		}
		
		/// <summary>
		/// Replace or append: with the cache holding [P(s1)], a synced profile with serverId s1
		/// overwrites index 0, while one with s2 is appended at index 1.
		/// </summary>
		private void StoreInCache(Profile profile)
		{
			int index = GetProfileIndexByServerId(profile.serverId);
			if(index > -1){
				_profiles[index] = profile;
			}else{
				_profiles.Add(profile);
			}
		}
		#endregion
		#region Getters&Setters
		//* Get Profiles*//
		public Profile GetProfileByServerId(string serverId)
		{
			return GetProfileByIndex(GetProfileIndexByServerId(serverId));
		}
		
		/// <summary>
		/// Reads localId from each cached profile's data buffer reader, so every cached profile
		/// needs its reader in place before this scan.
		/// </summary>
		public Profile GetProfileByLocalId(int localId)
		{
			return GetProfileByIndex(GetProfileIndexByLocalId(localId));
		}
		
		public Profile GetProfileByIndex(int index)
		{
			// Returns null for -1 or any out-of-range index instead of throwing.
			return (index >= 0 && index < profilesCount) ? _profiles[index] : null;
		}
		//* Get Profile index*//
		protected int GetProfileIndexByServerId(string serverId)
		{
			for(int i=0;i<_profiles.Count;i++){
				if(_profiles[i].serverId == serverId){
					return i;
				}
			}	
			
			return -1;
		}
		
		protected int GetProfileIndexByLocalId(int localId)
		{
			for(int i=0;i<_profiles.Count;i++){
				if(_profiles[i].data.localId == localId){
					return i;
				}
			}	
			
			return -1;
		}
		
		/// <summary>
		/// Same scan as the serverId lookup, but on the numeric uid; returns the first hit or -1.
		/// </summary>
		protected int GetProfileIndexByUid(ulong uid)
		{
			for(int i=0;i<_profiles.Count;i++){
				if(_profiles[i].uid == uid){
					return i;
				}
			}	
			
			return -1;
		}
		#endregion

		public int profilesCount { get { return _profiles.Count; } }
	}
}
