/*
 * Hand-driven harness for the Multiplayer library. Awake builds a Session for a fixed player id
 * and subscribes handlers that only log each result or error. OnGUI draws columns of buttons that
 * call the session. The buttons are meant to be used roughly in order: connect, get or create a
 * profile, fetch friend profiles, create or fetch matches, join, play, close turns, then close
 * matches. Most of them read profile index 0 from the session's cache, and results come back only
 * through the subscribed events.
 */
using UnityEngine;

using Multiplayer;

public class mptest : MonoBehaviour 
{
	/// <summary>
	/// Public, so they can be set in the Inspector; my_fbid serves as the local player's id and
	/// name, and the other two ids name opponents in test matches.
	/// </summary>
	public string my_fbid = "prova1";
	public string friend_fbid = "prova2";
	public string other_fbid = "prova3";
	
	private Session session;	
	/// <summary>
	/// Cache for another user's profiles; it stays null until the friend profiles button creates
	/// it.
	/// </summary>
	private ProfilesCache friendProfiles;
	
	void Awake()
	{
		Player player = new Player(my_fbid,my_fbid,my_fbid+"-pic");
		SessionAuth auth = new SessionAuth(my_fbid,"fb-token");
		
		// Handlers are subscribed in Awake, so they are in place before any button can call
		// Connect.
		session = new Session(auth,player);
		session.OnConnect += HandleOnConnect;
		session.OnProfilesRetrieved += HandleOnProfileRetrieved;
		session.OnProfileSynced += HandleOnProfileSynced;
		session.OnMatchesRetrieved += HandleOnMatchesRetrieved;
		session.OnMatchCreated += HandleOnMatchCreated;
		session.OnMatchJoined += HandleOnMatchJoined;
		// One handler serves join, slot update and turn close errors, so only errType in the log
		// tells these failures apart.
		session.OnMatchJoinError += HandleOnError;
		session.OnSlotUpdated += HandleOnSlotUpdated;
		session.OnSlotUpdateError += HandleOnError;
		session.OnTurnClosed += HandleOnTurnClosed;
		session.OnTurnCloseError += HandleOnError;
	}

    void HandleOnTurnClosed (System.Collections.Generic.List<Match> match)
    {
		// Concatenating a List logs its type name rather than the matches it holds.
		Debug.Log("turn closed: "+match);
    }

    void HandleOnSlotUpdated (System.Collections.Generic.List<Match> match)
    {
		Debug.Log("slot updated: "+match);
    }

    void HandleOnError (MultiplayerCommandError errType, string errMessage)
    {
		Debug.Log("ERROR "+errType+" "+errMessage);
    }

    void HandleOnMatchJoined (System.Collections.Generic.List<Match> match)
    {
		Debug.Log("match joined: "+match);
    }

    void HandleOnMatchCreated (System.Collections.Generic.List<Match> match)
    {
		Debug.Log("match created: "+match);
    }

    void HandleOnMatchesRetrieved (System.Collections.Generic.List<Match> obj)
    {
		Debug.Log("macthes retrieved");
    }

    void HandleOnProfileSynced (System.Collections.Generic.List<Profile> obj)
    {
		Debug.Log("profile sync");
    }

    void HandleOnConnect ()
	{
		Debug.Log("connect");
	}

	void HandleOnProfileRetrieved (System.Collections.Generic.List<Profile> profiles)
	{
		Debug.Log("profiles retrieved "+profiles);
	}

    /// <summary>
    /// Passed directly to friendProfiles.RetrieveProfiles rather than subscribed to a session
    /// event.
    /// </summary>
    void HandleOnFriendProfileRetrieved (System.Collections.Generic.List<Profile> profiles)
    {
		Debug.Log("friend profiles retrieved");
    }

	void HandleOnRandomProfileRetrieved (System.Collections.Generic.List<Profile> profiles)
    {
		Debug.Log("random profiles retrieved");
    }

    void OnGUI()
	{
		// Begin and End must bracket every button call, and each NextColumn starts the next group
		// of buttons.
		TheButtons.Begin();
			if (TheButtons.Button ("go"))
			{
			}

			if (TheButtons.Button ("connect"))
			{
				session.Connect();	
			}
			
			if (TheButtons.Button ("disconnect"))
			{
				session.Disconnect();
			}
	
			TheButtons.NextColumn();
			if (TheButtons.Button ("get profiles"))
			{
				session.profiles.RetrieveProfiles();
			}
	
			if (TheButtons.Button ("create profile"))
			{
				// Builds a profile keyed to the session's player id, with endurance 10 and my_fbid
				// as its name, and hands it to SyncProfile.
				ServerProfile serverProfile = new ServerProfile(session.playerId);
				
				Profile newProfile = new Profile(serverProfile);
				newProfile.data.endurance = 10;
				newProfile.name = my_fbid;
				
				session.profiles.SyncProfile(newProfile);
			}
	
			if (TheButtons.Button ("update profile"))
			{
				Profile profile = session.profiles.GetProfileByIndex(0);
				
				session.profiles.SyncProfile(profile);
			}
			
			TheButtons.NextColumn();
			if (TheButtons.Button ("get friend\nprofiles"))
			{
				// Each press creates a fresh cache that replaces the previous one, authenticated
				// with the friend's id alone.
				friendProfiles = new ProfilesCache(new SessionAuth(friend_fbid));
				friendProfiles.RetrieveProfiles(HandleOnFriendProfileRetrieved);
			}
			
			TheButtons.NextColumn();
			if (TheButtons.Button ("get matches"))
			{
				Profile profile0 = session.profiles.GetProfileByIndex(0);
				session.matches.RetrieveMatches(profile0);
			}
	
			if (TheButtons.Button ("create match\nw/invite"))
			{
				Profile profile0 = session.profiles.GetProfileByIndex(0);
				
				// The invited player uses other_fbid for all three fields, whereas the local
				// player's third field has the -pic suffix.
				Player otherPlayer = new Player(other_fbid,other_fbid,other_fbid);
				
				Match match = new Match(profile0,otherPlayer);
			
				session.matches.CreateMatch(match,profile0);
			}
	
			if (TheButtons.Button ("create match\nw/profile"))
			{
				Profile profile0 = session.profiles.GetProfileByIndex(0);
				// friendProfiles is null until "get friend profiles" has been pressed, so pressing
				// this button first throws a NullReferenceException.
				Profile profile1 = friendProfiles.GetProfileByIndex(0);
				
				Match match = new Match(profile0,profile1);
			
				session.matches.CreateMatch(match,profile0);
			}
			
			TheButtons.NextColumn();
			if (TheButtons.Button ("join\nall matches"))
			{
				Profile profile0 = session.profiles.GetProfileByIndex(0);
					
				// Only matches where our own slot is still WAITING are joined, so pressing again
				// does not rejoin.
				for (int i = 0; i < session.matches.matchesCount; i++)
				{
					Match match = session.matches.GetMatchByIndex(i);
						
					if (match.currentTurn.GetSlotByProfileId(profile0.serverId).status == ServerSlotStatus.WAITING)
					{
						session.matches.JoinMatch(match,profile0);
					}
				}
			}
	
			if (TheButtons.Button ("play\nall matches"))
			{
				Profile profile0 = session.profiles.GetProfileByIndex(0);
				
				for (int i = 0; i < session.matches.matchesCount; i++)
				{
					Match match = session.matches.GetMatchByIndex(i);
					
					// Only matches that are ACTIVE or RUNNING, and in which our slot is ACTIVE,
					// get a move: the fixed value 7 written into our slot's data before
					// UpdateSlot.
					if (match.status == ServerMatchStatus.ACTIVE || match.status == ServerMatchStatus.RUNNING)
					{
						if (match.currentTurn.GetSlotByProfileId(profile0.serverId).status == ServerSlotStatus.ACTIVE)
						{
							match.currentTurn.GetSlotByProfileId(profile0.serverId).data.value1 = 7;
							
							session.matches.UpdateSlot(match,profile0);
						}
					}				
				}
			}
			
			if (TheButtons.Button ("close\nall turns"))
			{
				Profile profile0 = session.profiles.GetProfileByIndex(0);
				
				for (int i = 0; i < session.matches.matchesCount; i++)
				{
					Match match = session.matches.GetMatchByIndex(i);
					
					if (match.status == ServerMatchStatus.RUNNING)
					{
						// A turn closes only when the count of UPDATED slots equals profilesCount;
						// with 2 profiles and slots UPDATED and ACTIVE, the count is 1 and the
						// turn stays open.
						int updated = 0;
						for (int j = 0; j < match.currentTurn.slotsCount; j++)
						{
							if (match.currentTurn.GetSlotByIndex(j).status == ServerSlotStatus.UPDATED)
							{
								updated++;
							}
						}
						
						if (updated == match.profilesCount)
						{
							session.matches.CloseTurn(match,profile0);	
						}						
					}				
				}
			}
			
			if (TheButtons.Button ("close\nall matches"))
			{
				Profile profile0 = session.profiles.GetProfileByIndex(0);
					
				for (int i = 0; i < session.matches.matchesCount; i++)
				{
					Match match = session.matches.GetMatchByIndex(i);
					
					// A match is closed only when it is RUNNING and its current turn is already
					// CLOSED, which is what "close all turns" produces.
					if (match.status == ServerMatchStatus.RUNNING &&
						match.currentTurn.status == ServerTurnStatus.CLOSED)
					{
						session.matches.CloseMatch(match,profile0);
					}				
				}
			}
			
			TheButtons.NextColumn();
			if (TheButtons.Button ("get random\nprofiles"))
			{
				// The command is created with two null arguments and set to auto-dispose, and its
				// handler is attached before Execute so that it is in place when the command
				// reports.
				QueryRandomProfilesCommand command = QueryRandomProfilesCommand.Create(null, null);
				command.SetOptions(CommandOpt.MultiplayerCmdAutoDispose);
				command.OnSyncProfile+=HandleOnRandomProfileRetrieved;
				command.Execute();
		    }
		
		TheButtons.End();
	}
}
