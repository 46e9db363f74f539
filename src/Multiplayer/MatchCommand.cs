/*
 * Builds match requests from a bit mask and turns the response into Match objects. The constructor
 * stores auth, match and profile and exports the match to a ServerMatch; OnProtocolEncoding then
 * lets each set flag add a URL path or query element or a request JSON entry. OnProtocolDecoding
 * wraps the decoded match list in Match objects, and OnCommunicationComplete raises the sync
 * events only if decoding succeeded, then always raises OnCommandComplete.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer
{
	/// <summary>
	/// Base class for every Match related command, where every request corresponds to a match resource.
	/// </summary>
	public class MatchCommand : MultiplayerCommand
	{
		/// <summary>
		/// It represents private and public consts.
		/// </summary>
		private const string PublicID = "MatchCommand";
		/// <summary>
		/// Set at construction and read by OnProtocolEncoding to pick request parts; subclasses may
		/// OR extra bits in before Execute.
		/// </summary>
		protected int _encMask;

		/// <summary>
		/// Common variables for encoding and decoding.
		/// </summary>
		protected SessionAuth _auth;
		protected Profile _profile;
		protected Match _match;

		/// <summary>
		/// Server match objects used to fill the request element of the match command.
		/// </summary>
		protected ServerMatch _serverMatch;
		protected List<ServerMatch> _serverMatches;

		/// <summary>
		/// Matches to retrieve upon the complete operation of this command.
		/// </summary>
		protected List<Match> _matches;

		/// <summary>
		/// Each member is a single distinct bit, so members OR into one int mask and test
		/// independently; the values decide membership only, not the order of URL parts.
		/// </summary>
		public enum EncodingElements
		{
			MatchId		= 0x02,
			JoinList	= 0x04,
			InviteList	= 0x08,
			MatchData	= 0x10,
			MatchType	= 0x20,
			TurnId		= 0x40,
			ProfileId	= 0x80,
			Close		= 0x0100,
			/// <summary>
			/// CloseMatch and CloseTurn add query flags, unlike Close, which adds a /close path
			/// element; no preset sets either one.
			/// </summary>
			CloseMatch  = 0x0200,
			CloseTurn	= 0x0400,
			Join		= 0x0800,
			Resign		= 0x1000,
			Expire		= 0x2000,
			SlotData	= 0x4000,
			EmptyData	= 0x8000,
			Match		= 0x00010000,
			Matches		= 0x00020000
		}

		public static class EncodingPresets
		{
			/// <summary>
			/// Worked example: 0x10000 | 0x02 = 0x10002, giving the API root plus /match and the
			/// match server id.
			/// </summary>
			public const int RetrieveMatch  = (int)(EncodingElements.Match|EncodingElements.MatchId); 
			/// <summary>
			/// 0x10000|0x04|0x08|0x10|0x20|0x80 = 0x100BC; no MatchId bit, and the four body bits
			/// read the exported _serverMatch, which must be non-null.
			/// </summary>
			public const int CreateMatch    = (int)(EncodingElements.Match|EncodingElements.JoinList|EncodingElements.InviteList|
				EncodingElements.MatchData|EncodingElements.MatchType|EncodingElements.ProfileId);
			public const int JoinMatch      = (int)(EncodingElements.Match|EncodingElements.MatchId|EncodingElements.Join|
				EncodingElements.ProfileId|EncodingElements.EmptyData);
			public const int ResignMatch    = (int)(EncodingElements.Match|EncodingElements.MatchId|EncodingElements.Resign|
				EncodingElements.ProfileId|EncodingElements.EmptyData); 
			public const int ExpireMatch    = (int)(EncodingElements.Match|EncodingElements.MatchId|EncodingElements.Expire|
				EncodingElements.ProfileId|EncodingElements.EmptyData); 
			public const int CloseMatch     = (int)(EncodingElements.Match|EncodingElements.MatchId|EncodingElements.Close|
				EncodingElements.ProfileId|EncodingElements.EmptyData); 
			/// <summary>
			/// Combines TurnId and Close so the path ends in /turn, the last turn's server id and
			/// /close; the CloseTurn query bit is not included.
			/// </summary>
			public const int CloseTurn      = (int)(EncodingElements.Match|EncodingElements.MatchId|EncodingElements.TurnId|
				EncodingElements.Close|EncodingElements.ProfileId|EncodingElements.EmptyData); 
			public const int UpdateTurn     = (int)(EncodingElements.Match|EncodingElements.MatchId|EncodingElements.TurnId|
				EncodingElements.ProfileId|EncodingElements.SlotData);
			/// <summary>
			/// Reads neither _match nor _profile, so it encodes even when both are null.
			/// </summary>
			public const int QueryMatches   = (int)(EncodingElements.Matches); 
		}

		/// <summary>
		/// EncodingMask flags
		/// </summary>
		#region EncodingMask

		public static int GetEncodingMask(params EncodingElements[] elements)
		{
			int mask = 0;
			for (int i = 0; i < elements.Length; i++)
			{
				mask |= ((int)elements[i]);
			}
			return mask;
		}

		public static bool CheckMask(int mask, params EncodingElements[] elements)
		{
			// True only when every requested bit is set: CheckMask(0x100BC, MatchId) gives 0x100BC
			// & 0x02 = 0, not 0x02, so false; with no elements the mask is 0 and the result is
			// true.
			int elementsMask = MatchCommand.GetEncodingMask(elements);
			return ((mask & elementsMask) == elementsMask);
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Passes null match and profile, so _serverMatch is null and only masks that read neither,
		/// such as QueryMatches, can be encoded.
		/// </summary>
		protected MatchCommand (string commandID, SessionAuth auth, int encodingMask) : this(commandID, auth, null, null, encodingMask)
		{
		}

		public MatchCommand (SessionAuth auth, Match match, Profile profile, int encodingMask) : this ("MatchCommand", auth, match, profile, encodingMask)
		{
		}

		protected MatchCommand (string commandId, SessionAuth auth, Match match, Profile profile, int encodingMask) : base (commandId)
		{
			_encMask = encodingMask;

			_auth = auth;
			_profile = profile;
			_match = match;

			// This snapshot feeds the JoinList, InviteList, MatchData, MatchType and SlotData
			// encoders, while MatchId and TurnId read _match itself.
			_serverMatch = ( _match != null) ? _match.Export() : null;

			_serverMatches = new List<ServerMatch> ();
			_matches = new List<Match> ();
		}

		#endregion

		#region Delegated events


		/// <summary>
		/// Actions to perform when match command has ended.
		/// </summary>
		public event System.Action<MatchCommand> OnCommandComplete;

		/// <summary>
		/// Global delegate raised when matches are synchronized.
		/// </summary>
		public static event System.Action<List<Match>> OnSyncMatchBroadcast;
		public event System.Action<List<Match>> OnSyncMatch;

		#endregion

		#region Public methods
		static public MatchCommand Create(SessionAuth auth, Match match, Profile profile, int encodingMask)
		{
			return new MatchCommand(auth, match, profile, encodingMask);
		}

		static public void Execute(SessionAuth auth, Match match, Profile profile, int encodingMask)
		{
			MatchCommand.Create(auth, match, profile, encodingMask).Execute();
		}

		#endregion

		#region MultiplayerCommand implementation

		protected override ConverterError OnProtocolEncoding ()
		{
			// Clearing first and resetting the URL to the fixed API root gives every element below
			// a known starting point.
			transport.protocolData.Clear ();
			transport.protocolData.url = "http://game-server.example/api";

			// We add the match element if required
			if (CheckMask(_encMask, EncodingElements.Match))
				Encode_Match();

			// We add matches only if is requested
			if (CheckMask(_encMask, EncodingElements.Matches))
				Encode_Matches();

			// We add the match id if required
			if (CheckMask(_encMask, EncodingElements.MatchId))
				Encode_MatchId();

			// We add a turn id if required
			if (CheckMask(_encMask, EncodingElements.TurnId))
				Encode_TurnId();

			// We add the close element if required
			if (CheckMask(_encMask, EncodingElements.Close))
				Encode_Close();

			// We add the join element if required
			if (CheckMask(_encMask, EncodingElements.Join))
				Encode_Join();

			// We add the resign element if required
			if (CheckMask(_encMask, EncodingElements.Resign))
				Encode_Resign();

			// We add the expire element if required
			if (CheckMask(_encMask, EncodingElements.Expire))
				Encode_Expire();

			// We add a profile id if required
			if (CheckMask(_encMask, EncodingElements.ProfileId))
				Encode_ProfileId();

			// These checks come after every path-element check, so close_turn and close_match
			// follow profile_id in the query.
			if (CheckMask(_encMask, EncodingElements.CloseTurn))
				Encode_CloseTurn();

			if (CheckMask(_encMask, EncodingElements.CloseMatch))
				Encode_CloseMatch();

			if (CheckMask(_encMask, EncodingElements.JoinList))
				Encode_JoinList();

			if (CheckMask(_encMask, EncodingElements.InviteList))
				Encode_InviteList();

			if (CheckMask(_encMask, EncodingElements.MatchData))
				Encode_MatchData();

			if (CheckMask(_encMask, EncodingElements.MatchType))
				Encode_MatchType();

			if (CheckMask(_encMask, EncodingElements.SlotData))
				Encode_SlotData();

			if (CheckMask(_encMask, EncodingElements.EmptyData))
				Encode_EmptyData();

			// The result is NoError for every mask, so IsDataFormatted in MultiplayerCommand lets
			// the request go out.
			return ConverterError.NoError;
		}
		#region Private methods

		private void Encode_Match()
		{
			transport.protocolData.url = Utils.UrlEncoding.AppendPathElem(transport.protocolData.url, "/match");
		}

		private void Encode_Matches()
		{
			transport.protocolData.url = Utils.UrlEncoding.AppendPathElem(transport.protocolData.url, "/matches");
		}		
		
		private void Encode_MatchId()
		{
			transport.protocolData.url = Utils.UrlEncoding.AppendPathElem(transport.protocolData.url, _match.serverId);
		}

		private void Encode_JoinList()
		{
			object serializedObject = Utils.EncodeJoinListObject(_serverMatch.joinList);
			transport.protocolData.requestJson.deserialized.Add("profiles_list", serializedObject);
		}		
		
		private void Encode_InviteList()
		{
			object serializedObject = Utils.EncodeInviteListObject(_serverMatch.inviteList);
			transport.protocolData.requestJson.deserialized.Add("invite_list", serializedObject);
		}		

		private void Encode_MatchData()
		{
			object serializedObject = Utils.EncodeDataObject(_serverMatch.matchData);
			transport.protocolData.requestJson.deserialized.Add("match_data", serializedObject);
		}		
		
		private void Encode_TurnId()
		{
			transport.protocolData.url = Utils.UrlEncoding.AppendPathElem(transport.protocolData.url, "/turn");
			// Uses the last turn, index turnsCount - 1; with three turns that is index 2, so the
			// match needs at least one turn.
			transport.protocolData.url = Utils.UrlEncoding.AppendPathElem(transport.protocolData.url, _match.GetTurnByIndex(_match.turnsCount - 1).serverId);
		}		

		private void Encode_ProfileId()
		{
			// _profile must be non-null whenever ProfileId is set, which is every preset except
			// RetrieveMatch and QueryMatches.
			transport.protocolData.url = Utils.UrlEncoding.AppendQueryElem(transport.protocolData.url, "profile_id", _profile.serverId);
		}

		private void Encode_Close ()
		{
			transport.protocolData.url = Utils.UrlEncoding.AppendPathElem(transport.protocolData.url, "/close");
		}	

		private void Encode_CloseMatch ()
		{
			transport.protocolData.url = Utils.UrlEncoding.AppendQueryElem(transport.protocolData.url, "close_match", "1");
		}	

		private void Encode_CloseTurn ()
		{
			transport.protocolData.url = Utils.UrlEncoding.AppendQueryElem(transport.protocolData.url, "close_turn", "1");
		}	

		private void Encode_Join ()
		{
			transport.protocolData.url = Utils.UrlEncoding.AppendPathElem(transport.protocolData.url, "/join");
		}	

		private void Encode_Resign ()
		{
			transport.protocolData.url = Utils.UrlEncoding.AppendPathElem(transport.protocolData.url, "/resign");
		}

		private void Encode_Expire ()
		{
			transport.protocolData.url = Utils.UrlEncoding.AppendPathElem(transport.protocolData.url, "/expire");
		}	

		private void Encode_SlotData()
		{
			// Same last-turn rule as Encode_TurnId but read from _serverMatch; the slot is looked
			// up by the profile's server id, so that profile needs a slot in the current turn.
			ServerTurn currentTurn = _serverMatch.GetTurnByIndex(_serverMatch.turnsCount - 1);
			ServerSlot currentSlot = currentTurn.GetSlotByProfileId(_profile.serverId);
			object serializedObject = Utils.EncodeDataObject(currentSlot.slotData);
			transport.protocolData.requestJson.deserialized.Add("slot_data", serializedObject);
		}

		private void Encode_EmptyData()
		{
			transport.protocolData.requestJson.deserialized.Add("empty_data", null);
		}

		private void Encode_MatchType()
		{
			transport.protocolData.requestJson.deserialized.Add("type", _serverMatch.type);
		}

		#endregion

		protected override ConverterError OnProtocolDecoding ()
		{
			ConverterError result;
			// DecodeMatchesList fills _serverMatches from the response, and the loop wraps each
			// entry in a Match in the same order.
			result = Multiplayer.Converters.HTTPJSON.MatchDecoding.DecodeMatchesList(this.baseJson, ref _serverMatches);

			if (result == ConverterError.NoError)
			{
				for (int idx = 0; idx < _serverMatches.Count; idx++)
				{
					Match match = new Match(_serverMatches[idx]);
					_matches.Add(match);
				}
			}
			else
			{
				// No Match objects are built; the error goes back to MultiplayerCommand, which
				// reports it as a DecodingError.
				return result;
			}

			return ConverterError.NoError;
		}

		protected override void OnCommunicationComplete ()
		{
			// decodingError starts as CannotConvert and changes only when response data is
			// decoded, so transport failures and error responses skip the sync events.
			if (decodingError == ConverterError.NoError)
			{
				RaiseEvent<System.Collections.Generic.List<Match>>(OnSyncMatchBroadcast, _matches);
				RaiseEvent<System.Collections.Generic.List<Match>>(OnSyncMatch, _matches);
			}

			// Raised whether or not decoding succeeded.
			RaiseEvent<MatchCommand>(OnCommandComplete, this);
		}

		#endregion
	}
}
