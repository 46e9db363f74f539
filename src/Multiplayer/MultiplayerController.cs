using System.Collections.Generic;
using UnityEngine;

namespace Multiplayer
{
	/// <summary>
	/// Lazy singleton that holds the session, the player's server profile, the last match list and
	/// the current match.
	/// </summary>
	public class MultiplayerController
	{
		private static MultiplayerController instance = null;

		private MultiplayerPlayerInfo 			m_playerInfo;
		private MultiplayerConnectionErrorHandler m_multiplayerErrorHandler;

		private Session m_session;
		private Profile m_profile;

		//the LocalMatchController wants a match list
		private List<Match> matchList = null;
		private Match currentMatch = null;

		private MultiplayerController()
		{
			m_multiplayerErrorHandler = new MultiplayerConnectionErrorHandler();
		}

		//The main MultiplayerController Istance
		public static MultiplayerController Instance
		{
			get
			{
				// Created on first access with no locking.
				if ( instance == null )
				{
					instance = new MultiplayerController();
				}

				return instance;
			}
		}

		//Get and set for the server profile
		public Profile profile
		{
			get { return m_profile; }
			set { m_profile = value; }
		}

		//Get and set for session info
		public Session session
		{
			get { return m_session; }
			set { m_session = value; }
		}

		//Get and set for matches
		public Match CurrentMatch
		{
			get { return currentMatch; }
			set { currentMatch = value; }
		}

		/// <summary>
		/// Begins the initial sync by authenticating to the game server.
		/// </summary>
		public void CreateSession( string facebookUserID, string facebookAccessToken, string facebookUserName, string facebookUserPicUrl, System.Action ionConnectCallback, System.Action<MultiplayerCommandError, string> ionConnectError )
		{
			// The overlay is identified by the hash of its name. It is hidden again either in
			// OnProfileSynced or in ErrorMessageHandler.
			UIController.Menu.ShowContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );

			Player player = new Player( facebookUserID, facebookUserName, facebookUserPicUrl );
			SessionAuth auth = new SessionAuth( facebookUserID, facebookAccessToken );

			session = new Session( auth, player );

			session.OnConnect -= ionConnectCallback;               //  this and the following line are in place to make
			session.OnConnect -= OnConnectCallback;                //  sure the event gets registered only once. If it
			session.OnConnect += ionConnectCallback;             //  gets registered multiple times those nasty bugs
			session.OnConnect += OnConnectCallback;     //  will hunt us (the function gets called multiple times)

			session.OnConnectError -= ionConnectError;             // same here
			session.OnConnectError -= OnConnectError;              // same here
			session.OnConnectError += ionConnectError;           // same here
			session.OnConnectError += OnConnectError;   // same here

			session.Connect( null );

			//The controller wants a match list
			matchList = new List<Match>();

			//Start the Error handler
			m_multiplayerErrorHandler.Register();
		}

		#region Session Managment

		/// <summary>
		/// Happen what does happen when we connect to a sever
		/// </summary>
		private void OnConnectCallback()
		{
			// Some session has been obtained, sync with
			// game server using off-the-shelf policy.
			SyncWithGameServer();
		}

		private void OnConnectError( MultiplayerCommandError i_retriveErrorEnum, string i_errorString )
		{
			ErrorMessageHandler( i_retriveErrorEnum, i_errorString );
		}

		/// <summary>
		/// Logs only some error kinds, but it always hides the loading overlay and re-enables UI
		/// colliders, even for NoError and TransportError.
		/// </summary>
		private void ErrorMessageHandler( MultiplayerCommandError i_retriveErrorEnum, string i_errorString )
		{
			switch( i_retriveErrorEnum )
			{
				case MultiplayerCommandError.NoError:
					break;
				case MultiplayerCommandError.TransportError:

					break;
				case MultiplayerCommandError.ProtocolError:
					Debug.Log( "Profile retrive error: " + i_retriveErrorEnum + "  - " + i_errorString );
					break;
				case MultiplayerCommandError.MalformedResponse:
					Debug.Log( "Profile retrive error: " + i_retriveErrorEnum + " - " + i_errorString );
					break;
				case MultiplayerCommandError.EncodingError:
					Debug.Log( "Profile retrive error: " + i_retriveErrorEnum + " " + i_errorString );
					break;
				case MultiplayerCommandError.DecodingError:
					Debug.Log( "Profile retrive error: " + i_retriveErrorEnum + " " + i_errorString );
					break;
			}

			UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
			UIController.Menu.EnableUIColliders();
		}

		/// <summary>
		/// The first thing we have to do after the connection is retriving the profile
		/// </summary>
		private void SyncWithGameServer()
		{
			// The number of profiles returned decides whether a profile is created or updated.
			session.profiles.RetrieveProfiles( OnProfileRetrived, OnProfilesRetrieveError );
		}

		/// <summary>
		/// When we have the profile we can do some stuff with it
		/// </summary>
		private void OnProfileRetrived( List<Profile> i_profiles )
		{
			//The Server can have different statuses
			switch( session.profiles.profilesCount )
			{
				case 0:
					//No profiles, just create one
					CreateProfile();
					break;

				// With two or more profiles the first one is updated, as with a single profile.
				case 1:
				default:
					//Oh, found it
					UpdateProfile();
					break;
			}
			
			Debug.Log( "Profile id " + profile.serverId );
		}

		//Set all the player stats
		private void ProfileFiller( Profile ow_profile )
		{
			// Casts to byte are unchecked, so values above 255 wrap. For example, 300 becomes 44.
			ow_profile.data.coachRel = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.Data.relation;
			ow_profile.data.teamRel = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.Data.auxiliaryRelation;
			ow_profile.data.fansRel = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.Data.auxiliaryRelation2;
			ow_profile.data.localId = 69;
			ow_profile.name = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Name;
			ow_profile.data.power = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquipAndTempMod.power;
			ow_profile.data.control = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquipAndTempMod.control;
			ow_profile.data.endurance = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquipAndTempMod.endurance;
			ow_profile.data.technique = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquipAndTempMod.technique;
			ow_profile.data.vision = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquipAndTempMod.vision;
			// teamId1 holds the team id and teamId2 the country id, the same order GetTeamNameByID
			// expects.
			ow_profile.data.teamId1 = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Club.Data.CompleteId.teamId;
			ow_profile.data.teamId2 = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Club.Data.CompleteId.countryId;
			ow_profile.data.level = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Stats.Level;
		}

		private void OnProfilesRetrieveError( MultiplayerCommandError i_retriveErrorEnum, string i_errorString )
		{
			ErrorMessageHandler( i_retriveErrorEnum, i_errorString );
		}

		//This is called when the Profile Synchro is succesfull
		private void OnProfileSynced(  List<Profile> i_profile )
		{
			// Assumes the sync result holds at least one profile. Only the first one becomes the
			// player's profile.
			profile = i_profile[ 0 ];
			//This has to be hidden here, because the CreateProfile will call SyncProfile, which is an asynk call
			UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
		}

		//Error Handle
		private void OnProfileSyncError( MultiplayerCommandError i_retriveErrorEnum, string i_errorString )
		{
			ErrorMessageHandler( i_retriveErrorEnum, i_errorString );
		}

		//Create a new profile and sync it with the server
		private void CreateProfile()
		{
			profile = new Profile();
			ProfileFiller( profile );
			// SyncProfile is asynchronous, so the profile field is set now and replaced with the
			// synced copy in OnProfileSynced.
			session.profiles.SyncProfile( profile, OnProfileSynced, OnProfileSyncError );
		}

		//Update the first server profile with new stats
		private void UpdateProfile()
		{
			// Always refreshes the first server profile with the current career stats.
			profile = session.profiles.GetProfileByIndex( 0 );
			ProfileFiller( profile );
			session.profiles.SyncProfile( profile, OnProfileSynced, OnProfileSyncError );
		}
		#endregion


		#region PlayerInfo

		/// <summary>
		/// Creates the player info of the currently logged in player.
		/// </summary>
		public void CreatePlayerInfo( out MultiplayerPlayerInfo multiplayerInfo, string i_userID, string i_userName, int teamId, int countryId, int i_level )
		{
			// The level is read from Instance.profile, so the profile must already be synced
			// before this call.
			multiplayerInfo = new MultiplayerPlayerInfo( i_userID, i_userName, GetTeamNameByID( teamId, countryId ), Instance.profile.data.level );
		}

		public string GetTeamNameByID( int teamID, int countryID )
		{
			// A zero team or country id returns an empty string without a lookup. Otherwise the
			// lookup may load the teams asset.
			return teamID == 0 || countryID == 0 ? string.Empty : FootballManagement.ManagementDataManager.GetInstance().GetTeamById( new FootballManagement.TeamId( teamID, countryID ), FootballManagement.TeamNotFoundReaction.LoadTeamsAsset ).Data.Name;
		}

		#endregion //PlayerInfo

		#region GameModes
		//Creates a match with this player
		public void CreateMatch( Player opponentInfo, System.Action<List<Match>> onMatchUpdated = null )
		{
			// Colliders are re-enabled in the success callback, in ErrorMessageHandler, or in
			// OnErrorRetrievingProfiles.
			UIController.Menu.DisableUIColliders();
			UIController.Menu.ShowContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );

			// Opponent may be already be among known profiles (or not because we did only partial sync).
			ProfilesCache profilesCache = new ProfilesCache( new SessionAuth(opponentInfo.facebookId) );
			
			// Do sync with off-the-shelf policy.
			profilesCache.RetrieveProfiles
			(
				delegate( System.Collections.Generic.List<Profile> profiles )
				{
					//Create the Match
					Match newMatch = null;
                    // When the opponent has no server profile, the match is built from the Player
                    // info instead.
                    if( profiles.Count == 0 )
					{
						// Not found. We create a "local" blindless profile
						// which would stand in place of not rertieved profile.
                        newMatch = new Match( m_profile, opponentInfo, 0 );
					}
					else
					{
						// Pick master profile.
                        newMatch = new Match( m_profile, profiles[ 0 ], 0 );
					}

					session.matches.CreateMatch
						(
							newMatch,
							m_profile,
							delegate( List<Match> matches )
							{
								// Unlike the Profile overload, this path leaves currentMatch
								// unchanged.
								matchList = matches;
								UIController.Menu.EnableUIColliders();
								UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );

								if( onMatchUpdated != null )
									onMatchUpdated( matchList );
							},
							ErrorMessageHandler
						);
				},
				OnErrorRetrievingProfiles
			);
		}

		/// <summary>
		/// Shows no overlay itself, yet its success callback hides the overlay and re-enables
		/// colliders.
		/// </summary>
		public void CreateMatch( Profile opponentProfile, System.Action<List<Match>> onMatchUpdated = null )
		{
			Match newMatch = new Match( m_profile, opponentProfile, 0 );

			session.matches.CreateMatch
				(
					newMatch,
					m_profile,
					delegate( List<Match> matches )
					{
						matchList = matches;
						currentMatch = newMatch;
						UIController.Menu.EnableUIColliders();
						UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );

						if( onMatchUpdated != null )
							onMatchUpdated( matches );
					},
					ErrorMessageHandler
				);
		}

		public void RenewMatch( Match match )
		{
			// The opponent is the first profile returned for the player's server id hash, so the
			// match must have at least one opponent.
			Profile opponentProfile = match.GetOpponentsProfiles( profile.serverId.GetHashCode() )[ 0 ];
			// Reassigning the parameter only changes the local reference; the caller's Match is
			// untouched.
			match = new Match( m_profile, opponentProfile, 0 );

			// Passes no callbacks, so matchList is not refreshed and errors are not reported.
			session.matches.CreateMatch( match, m_profile, null, null );
		}

		private void OnErrorRetrievingProfiles( MultiplayerCommandError error, string boh )
		{
			UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
			UIController.Menu.EnableUIColliders();
		}

		public void UpdateMatchList( System.Action<List<Match>> onUpdateFinished )
		{
			UIController.Menu.ShowContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
			UIController.Menu.DisableUIColliders();

			session.matches.RetrieveMatches
				(
					m_profile,
					null,
					null,
					delegate( List<Match> matches )
					{
						// On success the cached list is replaced. On error callers get the
						// previous list, which is null before CreateSession.
						matchList = matches;
						onUpdateFinished( matches );
						UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
					},
					delegate( MultiplayerCommandError cmdError, string callbackError )
					{
						ErrorMessageHandler( cmdError, callbackError );
						onUpdateFinished( GetCurrentMatchList() );
						UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
					}
				);

		}

		public List<Match> GetCurrentMatchList()
		{
			return matchList;
		}

		/// <summary>
		/// The parameter hides the field of the same name; the field currentMatch is not changed
		/// here.
		/// </summary>
		public void JoinMatch( Match currentMatch, System.Action<List<Match>> callback )
		{
			UIController.Menu.ShowContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
			UIController.Menu.DisableUIColliders();

			session.matches.JoinMatch
			(
				currentMatch,
				m_profile,
				delegate( List<Match> matches )
				{
					UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
					callback( matches );
				},
				ErrorMessageHandler
			);
		}

		public void PlayTurn( Match currentMatch, System.Action<Match> callback )
		{
			UIController.Menu.ShowContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
			UIController.Menu.DisableUIColliders();
			session.matches.UpdateSlot
			(
				currentMatch,
				m_profile,
				true,
				true,
				delegate( List<Match> matches )
				{
					// Only the first returned match moves on to CloseTurn. With an empty result
					// the callback is never called.
					if( matches.Count > 0 )
						CloseTurn( matches[ 0 ], callback );
					else
					{
						UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
					}
				},
				ErrorMessageHandler
			);
		}

		public void Resign( Match currentMatch, System.Action<List<Match>> callback )
		{
			UIController.Menu.ShowContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
			UIController.Menu.DisableUIColliders();

			session.matches.ResignMatch
			(
				currentMatch,
				m_profile,
				delegate( List<Match> matches )
				{
					UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
					callback( matches );
				},
				ErrorMessageHandler
			);
		}

		public Match GetMatchByID( string serverId )
		{
			return m_session.matches.GetMatchByServerId( serverId );
		}


		public bool CheckCloseTurn( Match updatedMatch )
		{
			// The turn is closed only when the server marks the whole match CLOSED.
			return updatedMatch .status == ServerMatchStatus.CLOSED;
		}

		/// <summary>
		/// Closes the turn on the server when the match is marked as CLOSED, otherwise hands the match back as it is
		/// </summary>
		private void CloseTurn( Match updatedMatch, System.Action<Match> callback )
		{
			if( CheckCloseTurn( updatedMatch ) )
			{
				m_session.matches.CloseTurn
				(
					updatedMatch,
					m_profile,
					true,
					delegate( List<Match> matches )
					{
						// With an empty result the callback is skipped, but the overlay is still
						// hidden.
						if( matches.Count > 0 )
							callback( matches[ 0 ] );
						UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
					},
					ErrorMessageHandler
				);
			}
			else
			{
				callback( updatedMatch );
				UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
			}
		}

		public void GetRandomOpponents( System.Action<List<Profile>> callback )
		{
			UIController.Menu.ShowContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
			UIController.Menu.DisableUIColliders();

			session.profiles.QueryRandomProfiles
			(
				profile.serverId,
				null,
				delegate( List<Profile> profiles )
				{
					callback( profiles );
					UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
				},
				ErrorMessageHandler
			);
		}

		public Profile GetCurrentMatchOpponentProfile()
		{
			// Assumes the current match has at least one opponent profile.
			return currentMatch != null ? currentMatch.GetOpponentsProfiles( profile.serverId.GetHashCode() )[ 0 ] : null;
		}

		public Profile GetCurrentMatchPlayerProfile()
		{
			return currentMatch != null ? currentMatch.GetProfileByServerId( profile.serverId ) : null;
		}

		/// <summary>
		/// Call this when the player finished the mini-game and you have to send the results 
		/// </summary>
		public void SendMatchResults(  System.Action onFinishedWithSuccess, GameModes.MultiplayerMatchBasedGameModeData data )
		{
			UIController.Menu.ShowContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
			UIController.Menu.DisableUIColliders();

			// Profile stats are synced first, and the slot is written and sent only after that
			// succeeds. If the profile sync fails, no results are sent.
			session.profiles.SyncProfile
			(
				profile,
				delegate( List<Profile> i_profile )
				{
					// The player must have a slot in the current turn of currentMatch, or this
					// throws.
					currentMatch.currentTurn.GetSlotByProfileId( m_profile.serverId ).Occasion = data.Occasion;
					currentMatch.currentTurn.GetSlotByProfileId( m_profile.serverId ).Success  = data.Success;
					currentMatch.currentTurn.GetSlotByProfileId( m_profile.serverId ).Failure  = data.Failure;
					currentMatch.currentTurn.GetSlotByProfileId( m_profile.serverId ).PlayerGoal   = data.PlayerGoal;
					currentMatch.currentTurn.GetSlotByProfileId( m_profile.serverId ).OpponentGoal = data.OpponentGoal;

					session.matches.UpdateSlot
					(
						currentMatch,
						m_profile,
						true,
						true,
						delegate( List<Match> matches )
						{
							UIController.Menu.EnableUIColliders();
							UIController.Menu.HideContents( new int[] { "MultiplayerLoadingContent".GetHashCode() } );
							onFinishedWithSuccess();
						},
						ErrorMessageHandler
					);
				},
				OnProfileSyncError
			);
		}
		#endregion //GameModes
	}

	/// <summary>
	/// Reports only the device's reachability state, not whether the game server can actually be
	/// reached.
	/// </summary>
	public class NetworkAccess
	{
		public static bool NetworkAvailable
		{
			get
			{
				// NotReachable, or any other state, gives false.
				return LanNetworkAvailable || MobileNetworkAvailable;
			}
		}

		public static bool LanNetworkAvailable
		{
			get
			{
				return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}

		public static bool MobileNetworkAvailable
		{
			get
			{
				return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
			}
		}
	}
}
