/*
 * Defines match commands that pass a fixed id, auth, match, profile and encoding mask to
 * MatchCommand, plus a query command that appends match filters to the URL the base builds. Each
 * class offers Create, which returns a fresh instance, and Execute, which creates one and runs it
 * at once. The slot update command ORs extra bits into its mask when a turn or match is to be
 * closed. The query command turns its status arrays into comma-separated numbers at construction.
 */
using System;
using System.Text;
using HTTPLib;
using Multiplayer.Converters.HTTP;
using J = Multiplayer.Converters.HTTPJSON.MatchEncoding;
using Multiplayer.Converters.HTTPJSON;
using static Multiplayer.Utils;




namespace Multiplayer
{
	public class UpdateSlotCommand : MatchCommand
	{
		private const string PublicID = "UpdateSlotCommand";

        /// <summary>
        /// Defaults to leaving both the turn and the match open.
        /// </summary>
        public UpdateSlotCommand( SessionAuth auth, Match match, Profile profile )
			: this(auth, match, profile, false, false) {}
        public UpdateSlotCommand(SessionAuth auth, Match match, Profile profile, bool closeTurn, bool closeMatch)
            : base(PublicID, auth, match, profile, 82114)
        {
            // closeMatch also satisfies this test, so it adds both bits: the mask becomes 82114 |
            // 1536 = 83650, while closeTurn alone gives 83138.
            if (closeTurn || closeMatch)
                _encMask |= 1024;
            if (closeMatch)
                _encMask |= 512;
        }

        #region Static

		public static UpdateSlotCommand Create( SessionAuth auth, Match match, Profile profile )
		{
            return Create(auth, match, profile, false, false);
		}
        public static UpdateSlotCommand Create(SessionAuth auth, Match match, Profile profile, bool closeTurn, bool closeMatch)
        {
            return new UpdateSlotCommand(auth, match, profile, closeTurn, closeMatch);
        }
		
		public static void Execute( SessionAuth auth, Match match, Profile profile )
		{
            Execute(auth, match, profile, false, false);
		}

        public static void Execute(SessionAuth auth, Match match, Profile profile, bool closeTurn, bool closeMatch)
        {
            // Creates the command and runs it at once; the instance is not returned to the caller.
            UpdateSlotCommand command = UpdateSlotCommand.Create(auth, match, profile, closeTurn, closeMatch);
            command.Execute();
        }
		#endregion Static
	}

	public class RetrieveMatchCommand : MatchCommand
	{
		private const string PublicID = "RetrieveMatchCommand";
		
		public RetrieveMatchCommand( SessionAuth auth, Match match, Profile profile )
			: base(PublicID, auth, match, profile, 65538) {}
		
		#region Static
		
		public static RetrieveMatchCommand Create( SessionAuth auth, Match match, Profile profile )
		{
			return new RetrieveMatchCommand(auth, match, profile);
		}
		
		public static void Execute( SessionAuth auth, Match match, Profile profile )
		{
			RetrieveMatchCommand command = RetrieveMatchCommand.Create(auth, match, profile);
			command.Execute();
		}
		#endregion Static
	}

    public class ResignMatchCommand : MatchCommand
    {
        private const string PublicID = "ResignMatchCommand";

        public ResignMatchCommand(SessionAuth auth, Match match, Profile profile)
            : base(PublicID, auth, match, profile, 102530) { }

        #region Static

        public static ResignMatchCommand Create(SessionAuth auth, Match match, Profile profile)
        {
            return new ResignMatchCommand(auth, match, profile);
        }

        public static void Execute(SessionAuth auth, Match match, Profile profile)
        {
            ResignMatchCommand command = ResignMatchCommand.Create(auth, match, profile);
            command.Execute();
        }
        #endregion Static
    }

	public class QueryMatchesCommand : MatchCommand
	{
		private const string PublicID = "QueryMatchesCommand";

        string _matchId;
        string _profileId;
        string _matchType;
        string _statuses;
        string _profileStatuses;
		
		/// <summary>
		/// Passes null auth and no match or profile to a different MatchCommand constructor; the
		/// filters are kept here and applied after the base encoding.
		/// </summary>
		public QueryMatchesCommand( string matchId, string profileId, string matchType, ServerMatchStatus[] statuses, ServerMatchStatus[] profileStatuses )
			: base(PublicID, null, 131072)
        {
            _matchId = matchId;
            _profileId = profileId;
            _matchType = matchType;
            // Status arrays are flattened now, so later changes to the arrays do not affect the
            // request.
            _statuses = GetStatusesQueryValue(statuses);
            _profileStatuses = GetStatusesQueryValue(profileStatuses);
		}

        /// <summary>
        /// Joins each status's integer value with commas: statuses with values 1 and 3 build "1,3,"
        /// and are trimmed to "1,3". Null or empty input gives the empty string.
        /// </summary>
        public static string GetStatusesQueryValue(ServerMatchStatus[] statuses)
        {
            string s = string.Empty;
            if (statuses != null && statuses.Length > 0)
            {
                for (int i = 0; i < statuses.Length; i++)
                    s += ((int)statuses[i]).ToString() + ",";

                s = s.TrimEnd(new char[] { ',' });
            }
            return s;
        }

        #region Protocol Encoding
        protected override ConverterError OnProtocolEncoding()
        {
            // The base URL is built first, and the filters are appended only if that succeeded;
            // the base error is returned either way.
            ConverterError error = base.OnProtocolEncoding();
            if (error == ConverterError.NoError)
            {
                // Parameters are appended in a fixed order: id, profile_id, type, statuses,
                // profile_statuses.
                transport.protocolData.url = UrlEncoding.AppendQueryElem(transport.protocolData.url, "id", _matchId);
                transport.protocolData.url = UrlEncoding.AppendQueryElem(transport.protocolData.url, "profile_id", _profileId);
                transport.protocolData.url = UrlEncoding.AppendQueryElem(transport.protocolData.url, "type", _matchType);
                transport.protocolData.url = UrlEncoding.AppendQueryElem(transport.protocolData.url, "statuses", _statuses);
                transport.protocolData.url = UrlEncoding.AppendQueryElem(transport.protocolData.url, "profile_statuses", _profileStatuses);
            }

            return error;
        }
        #endregion

        #region Static

        /** Creates a new QueryMatchesCommand instance. */
        public static QueryMatchesCommand Create( string matchId, string profileId, string matchType, ServerMatchStatus[] statuses, ServerMatchStatus[] profileStatuses )
        {
            return new QueryMatchesCommand(matchId, profileId, matchType, statuses, profileStatuses);
        }
		
		/** Creates and executes a new QueryMatchesCommand instance. */
		public static void Execute( string matchId, string profileId, string matchType, ServerMatchStatus[] statuses, ServerMatchStatus[] profileStatuses )
		{
			QueryMatchesCommand command = QueryMatchesCommand.Create(matchId, profileId, matchType, statuses, profileStatuses);
			command.Execute();
		}
		#endregion Static
	}
}
