/*
 * Holds a client session's authentication state, the player and the profile and match caches, and
 * routes connect and disconnect through a connect policy chosen by whether the current auth is
 * valid. Session exposes many events that are only pass-throughs to the caches' own events, so
 * subscribers attach directly to those cache objects. Because SetAuth hands the new auth to the
 * existing caches instead of replacing them, subscriptions survive a reconnect or disconnect.
 * SessionAuth carries the ids and token, can be invalidated by its owner, and raises
 * OnInvalidateAuth when that happens. SessionAuthHolder is a base that follows one SessionAuth and
 * re-runs its configure hooks whenever that auth changes or is invalidated.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Multiplayer
{
	public class SessionManager
	{
	}

	public class Session
	{
		private Player _player;
		private SessionAuth _auth;
		private ProfilesCache _profiles;
		private MatchesCache _matches;

		private Multiplayer.Policy.P_Connect _policyConnect;

		/// <summary>
		/// The caches are created before SetAuth, so ConfigureProfiles and ConfigureMatches take
		/// their SetAuth branch here rather than constructing new caches.
		/// </summary>
		public Session(SessionAuth auth, Player player)
		{
			_profiles = new ProfilesCache();
			_matches  = new MatchesCache();

			SetAuth(auth);
			SetPlayer(player);
		}

		#region Player

		public string 		playerId
		{
			get { return _player.serverId; }
		}

		public Player 	player
		{
			get { return _player; }
		}

		#endregion

		private void SetPlayer(Player player)
		{
			_player = new Player(player);
		}

		#region Authentication

		public event Action		OnConnect;
		public event Action<MultiplayerCommandError, string>			OnConnectError;
		public event Action		OnDisconnect;
		public event Action<MultiplayerCommandError, string>			OnProfilesOperationError
		{
			add{ _profiles.OnError += value; }
			remove{ _profiles.OnError -= value; }
		}
		public event Action<MultiplayerCommandError, string>			OnMatchesOperationError
		{
			add{ _matches.OnError += value; }
			remove{ _matches.OnError -= value; }
		}
		
		/// <summary>
		/// One handler is attached to the profile errors, the match errors and OnConnectError.
		/// Removing it only works when the same delegate instance is passed to remove.
		/// </summary>
		public event Action<MultiplayerCommandError, string>			OnError
		{
			add
			{	
				_profiles.OnError += value;
				_matches.OnError += value;
				OnConnectError += value;
			}
			remove
			{
				_profiles.OnError -= value;
				_matches.OnError -= value;
				OnConnectError -= value;
			}
		}

		public event Action<List<Profile>>							OnProfilesRetrieved
		{
			add{ _profiles.OnProfilesRetrieved += value; }
			remove{ _profiles.OnProfilesRetrieved -= value; }
		}
		public event Action<MultiplayerCommandError, string>			OnProfilesRetrieveError
		{
			add{ _profiles.OnProfilesRetrieveError += value; }
			remove{ _profiles.OnProfilesRetrieveError -= value; }
		}
		
		public event Action<List<Profile>> 							OnProfileSynced
		{
			add{ _profiles.OnProfileSynced += value; }
			remove{ _profiles.OnProfileSynced -= value; }
		}
		public event Action<MultiplayerCommandError, string>		OnProfileSyncError
		{
			add{ _profiles.OnProfileSyncError += value; }
			remove{ _profiles.OnProfileSyncError -= value; }
		}

		public event Action<List<Match>>							OnMatchesRetrieved
		{
			add{ _matches.OnMatchesRetrieved += value; }
			remove{ _matches.OnMatchesRetrieved -= value; }
		}
		public event Action<List<Match>> 							OnMatchCreated
		{
			add{ _matches.OnMatchCreated += value; }
			remove{ _matches.OnMatchCreated -= value; }
		}
		public event Action<List<Match>> 							OnMatchJoined
		{
			add{ _matches.OnMatchJoined += value; }
			remove{ _matches.OnMatchJoined -= value; }
		}
		public event Action<List<Match>> 							OnMatchResigned
		{
			add{ _matches.OnMatchResigned += value; }
			remove{ _matches.OnMatchResigned -= value; }
		}
		public event Action<List<Match>> 							OnMatchExpired
		{
			add{ _matches.OnMatchExpired += value; }
			remove{ _matches.OnMatchExpired -= value; }
		}
		public event Action<List<Match>> 							OnMatchClosed
		{
			add{ _matches.OnMatchClosed += value; }
			remove{ _matches.OnMatchClosed -= value; }
		}

		public event Action<List<Match>> 							OnTurnClosed
		{
			add{ _matches.OnTurnClosed += value; }
			remove{ _matches.OnTurnClosed -= value; }
		}
		public event Action<List<Match>> 							OnSlotUpdated
		{
			add {  _matches.OnSlotUpdated += value; }
			remove{  _matches.OnSlotUpdated -= value; }
		}
		public event Action<List<Match>>							OnMatchSynced
		{
			add{ _matches.OnMatchSynced += value; }
			remove{ _matches.OnMatchSynced -= value; }
		}

		public event Action<MultiplayerCommandError, string> OnMatchesRetrievedError
		{
			add{ _matches.OnMatchesRetrieveError += value;}
			remove{ _matches.OnMatchesRetrieveError -= value;}
		}

		public event Action<MultiplayerCommandError, string> OnMatchCreatedError
		{
			add{ _matches.OnMatchCreateError += value;}
			remove{ _matches.OnMatchCreateError -= value;}
		}

		public event Action<MultiplayerCommandError, string> OnMatchJoinError
		{
			add{ _matches.OnMatchJoinError += value;}
			remove{ _matches.OnMatchJoinError -= value;}
		}

		public event Action<MultiplayerCommandError, string> OnMatchCloseError
		{
			add{ _matches.OnMatchCloseError += value;}
			remove{ _matches.OnMatchCloseError -= value;}
		}

		public event Action<MultiplayerCommandError, string> OnTurnCloseError
		{
			add{ _matches.OnTurnCloseError += value;}
			remove{ _matches.OnTurnCloseError -= value;}
		}

		public event Action<MultiplayerCommandError, string> OnSlotUpdateError
		{
			add{ _matches.OnSlotUpdateError += value;}
			remove{ _matches.OnSlotUpdateError -= value;}
		}

		public event Action<MultiplayerCommandError, string> OnMatchSyncError
		{
			add{ _matches.OnMatchSyncError += value;}
			remove{ _matches.OnMatchSyncError -= value;}
		}

		private void SetAuth(SessionAuth auth)
		{
			// The session wraps the given auth in a new SessionAuth owned by its own hash code.
			// Disconnect later passes the same hash code, so Invalidate accepts it.
			_auth = new SessionAuth(this.GetHashCode(), auth);
			
			// Policies are chosen first from the new auth's validity, then both caches receive the
			// same auth object.
			ConfigurePolicies();
			ConfigureProfiles();
			ConfigureMatches();
		}

		private void ConfigureProfiles()
		{
			if(_profiles != null)
				_profiles.SetAuth( _auth );
			else
				_profiles = new ProfilesCache( _auth );
		}

		private void ConfigureMatches()
		{
			if(_matches != null)
				_matches.SetAuth( _auth );
			else
				_matches = new MatchesCache( _auth );
		}

		private void ConfigurePolicies()
		{
			// A valid auth needs both a non-empty facebookId and a non-empty playerId. Anything
			// else falls to the unauthenticated policy.
			if(_auth.valid)
				ConfigureAuthenticatedPolicies();
			else
				ConfigureUnauthenticatedPolicies();
		}

		private void ConfigureAuthenticatedPolicies()
		{
			_policyConnect = new Policy.P_Connect_NoExec();
		}

		private void ConfigureUnauthenticatedPolicies()
		{
			_policyConnect = new Policy.P_Connect_Exec();
		}

		/// <summary>
		/// The optional callback is placed in the array even when it is null.
		/// HandleOnConnectSession and HandleOnConnectSessionError are always added as the session's
		/// own handlers.
		/// </summary>
		public void Connect(Action<Player> callback = null)
		{
			_policyConnect.Connect(_player, _auth,
			                       new Action<SessionAuth>[0],
			                       new Action<Player>[] { callback },
			                       new Action<Player, SessionAuth>[] { HandleOnConnectSession },
			                       new Action<MultiplayerCommandError, string>[] { HandleOnConnectSessionError }
			                      );
		}

		private void HandleOnConnectSession(Player player, SessionAuth auth)
		{
			// The auth is replaced before the player and before OnConnect is raised, so handlers
			// of OnConnect see the caches and policy already switched to the new auth.
			SetAuth(auth);
			SetPlayer(player);
			
			Utils.Raise(OnConnect);
		}

		private void HandleOnConnectSessionError(MultiplayerCommandError errType, string errMessage)
		{
			Utils.Raise<MultiplayerCommandError, string>(OnConnectError, errType, errMessage);
		}

		public void Disconnect()
		{
			// Only a valid auth is invalidated. Calling Disconnect twice does nothing the second
			// time, and OnDisconnect is not raised.
			if(_auth.valid)
			{
				// Invalidate clears only the playerId, so afterwards the auth is not valid but,
				// with its facebookId kept, not anonymous either.
				_auth.Invalidate(GetHashCode());
				// Re-wrapping the now invalid auth picks the unauthenticated connect policy and
				// pushes the invalid auth to both caches.
				SetAuth(_auth);
				
				Utils.Raise(OnDisconnect);
			}
		}

		#endregion
		
		#region Profiles

		public  ProfilesCache	profiles
		{
			get { return _profiles; }
		}
		#endregion
		#region Matches

		public MatchesCache		matches
		{
			get { return _matches; }
		}

		#endregion
	}

	public class SessionAuth
	{
		/// <summary>
		/// Owner 0 marks an auth that anyone may invalidate, whatever owner value they pass.
		/// </summary>
		public const int PUBLIC_OWNER = 0;

		private string	_playerId;
		
		private string	_facebookId;
		private string	_facebookToken;

		private int		_owner;

		public SessionAuth()
		:this(PUBLIC_OWNER, null, null, null)
		{
		}

		public SessionAuth(string facebookId)
		: this(PUBLIC_OWNER, null, facebookId, null)
		{
		}

		/// <summary>
		/// Resolves to the (int, string, string) overload, so playerId is null and this auth starts
		/// out not valid.
		/// </summary>
		public SessionAuth(string facebookId, string facebookToken)
		: this(PUBLIC_OWNER, facebookId, facebookToken)
		{
		}

		public SessionAuth(int owner, SessionAuth auth)
		: this(owner, auth.playerId, auth.facebookId, auth.facebookToken)
		{
		}

		public SessionAuth(int owner, string playerId, SessionAuth sessionAuth)
		: this(owner, playerId, sessionAuth.facebookId, sessionAuth.facebookToken)
		{
		}

		public SessionAuth(int owner, string facebookId, string facebookToken)
		: this(owner, null, facebookId, facebookToken)
		{
		}

		public SessionAuth(int owner, string playerId, string facebookId, string facebookToken)
		{
			_owner = owner;

			_playerId = playerId;

			_facebookId = facebookId;
			_facebookToken = facebookToken;
		}

		public event Action<SessionAuth>		OnInvalidateAuth;

		/// <summary>
		/// Only acts on a valid auth whose owner matches or which is public-owned. It clears
		/// playerId and raises OnInvalidateAuth synchronously, and the facebook id and token are
		/// kept.
		/// </summary>
		public void Invalidate(int owner)
		{
			if(valid)
			{
				if(_owner == owner || publicOwned)
				{
					_playerId = null;

					if(OnInvalidateAuth != null)
						OnInvalidateAuth(this);
				}
			}
		}

		public bool anonymous
		{
			// For example, facebookId "f1" with playerId null is neither anonymous nor valid.
			get { return string.IsNullOrEmpty(_facebookId); }
		}

		public bool valid
		{
			get { return !anonymous && !string.IsNullOrEmpty(_playerId); }
		}

		public bool publicOwned
		{
			get { return _owner == PUBLIC_OWNER; }
		}

		public string playerId
		{
			get { return _playerId; }
		}

		public string facebookId
		{
			get { return _facebookId; }
		}

		public string facebookToken
		{
			get { return _facebookToken; }
		}
	}

	public abstract class SessionAuthHolder
	{
		private SessionAuth _auth;

		public SessionAuthHolder(SessionAuth auth)
		{
			SetAuth(auth);
		}

		protected SessionAuth auth
		{
			get { return _auth; }
		}

		/// <summary>
		/// Detaches from the previous auth before attaching to the new one, so a holder listens to
		/// one auth at a time. A null auth throws NullReferenceException at the subscription.
		/// </summary>
		public virtual void SetAuth(SessionAuth auth)
		{
			if(_auth != null)
				_auth.OnInvalidateAuth -= HandleOnInvalidateAuth;
			
			_auth = auth;
			_auth.OnInvalidateAuth += HandleOnInvalidateAuth;
			
			// The branches run in order: a valid auth configures as authorized, an empty
			// facebookId as anonymous, and a facebookId without a playerId as unauthorized.
			if(auth.valid)
				ConfigureAuthorizedAuth();
			else if(auth.anonymous)
				ConfigureAnonymousAuth();
			else
				ConfigureUnauthorizedAuth();
		}

		private void HandleOnInvalidateAuth(SessionAuth auth)
		{
			// Re-running SetAuth with the same object unsubscribes and then resubscribes, so the
			// handler stays attached once while the hooks pick the new state.
			SetAuth(auth);
		}

		/// <summary>
		/// Stops listening for invalidation so the auth no longer calls back into this holder.
		/// SetAuth must be called again before the holder is used.
		/// </summary>
		public void Dispose()
		{
			if(_auth != null)
				_auth.OnInvalidateAuth -= HandleOnInvalidateAuth;

			_auth = null;
		}

		/// <summary>
		/// By default an anonymous auth is treated the same as an unauthorized one, unless a
		/// subclass overrides this.
		/// </summary>
		protected virtual void ConfigureAnonymousAuth()	{ ConfigureUnauthorizedAuth(); }
		protected virtual void ConfigureUnauthorizedAuth()	{}
		protected virtual void ConfigureAuthorizedAuth()	{}
	}
}
