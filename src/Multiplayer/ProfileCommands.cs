/*
 * Builds and runs profile requests. A bit mask of EncodingElements picks the path pieces and body
 * content, which are appended in enum order to a fixed base URL. Subclasses either pass a preset
 * mask or add query parameters after the base encoding. The sync subclass instead chooses between
 * the create and update presets based on the profile's compliance. Decoding turns reply rows into
 * ServerProfile objects and then into Profile objects, which the sync events carry on success; the
 * completion event fires every time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Multiplayer.Converters.HTTP;
using J = Multiplayer.Converters.HTTPJSON.ProfileEncoding;
using Multiplayer.Converters.HTTPJSON;
using static Multiplayer.Utils;

namespace Multiplayer
{
    public class ProfileCommand : MultiplayerCommand
    {
        public enum EncodingElements
        {
            /// <summary>
            /// Bits run from 2 to 128 and bit 0 is unused. These values differ from those of
            /// PlayerCommand's enum of the same name, so a mask built for one class gives a
            /// different request in the other.
            /// </summary>
            Player = 1 << 1,
            PlayerId = 1 << 2,
            Profile = 1 << 3,
            Profiles = 1 << 4,
            ProfileId = 1 << 5,
            ProfileObject = 1 << 6,
            EmptyData = 1 << 7
        }

        public static class EncodingPresets
        {
            /// <summary>
            /// 2 | 4 | 8 | 64 = 78: the player path, the auth player id and the profile path, with
            /// the profile's fields as the body.
            /// </summary>
            public const int CreateProfile = (int)(EncodingElements.Player | EncodingElements.PlayerId | EncodingElements.Profile | EncodingElements.ProfileObject);
            /// <summary>
            /// 2 | 4 | 8 | 32 | 64 = 110: the same as create, but with the profile's server id
            /// after the profile path.
            /// </summary>
            public const int UpdateProfile = (int)(EncodingElements.Player | EncodingElements.PlayerId | EncodingElements.Profile | EncodingElements.ProfileId | EncodingElements.ProfileObject);
            /// <summary>
            /// 2 | 4 | 8 | 32 = 46: the update path with no body.
            /// </summary>
            public const int RetrieveProfile = (int)(EncodingElements.Player | EncodingElements.PlayerId | EncodingElements.Profile | EncodingElements.ProfileId);
            /// <summary>
            /// 2 | 4 | 16 = 22: the player path, the auth player id and the profiles path, with no
            /// body.
            /// </summary>
            public const int RetrieveProfiles = (int)(EncodingElements.Player | EncodingElements.PlayerId | EncodingElements.Profiles);
            /// <summary>
            /// Only bit 16: the profiles path straight after the base URL, onto which subclasses
            /// append their query parameters.
            /// </summary>
            public const int QueryProfiles = (int)(EncodingElements.Profiles);
        }

        public event Action<ProfileCommand> OnCommandComplete;

        /// <summary>
        /// Static, so every subscriber gets the profile list from each successful ProfileCommand of
        /// any subclass; OnSyncProfile reaches only this instance's subscribers.
        /// </summary>
        public static event Action<List<Profile>> OnSyncProfileBroadcast;
        public event Action<List<Profile>> OnSyncProfile;
        
        private const string PublicID = "ProfileCommand";
        /// <summary>
        /// Protected so that SyncProfileCommand can set it after the base constructor has run.
        /// </summary>
        protected int _encMask;


        protected SessionAuth _auth;
        protected Profile _profile;
        /// <summary>
        /// Export of the given profile, taken once at construction, or null when no profile is
        /// given; every profile encoder reads this rather than the Profile itself.
        /// </summary>
        protected ServerProfile _serverProfile;
        /// <summary>
        /// Filled by decoding from the reply rows.
        /// </summary>
        protected List<ServerProfile> _serverProfiles;
        /// <summary>
        /// Built from _serverProfiles; this is the list that the sync events pass on.
        /// </summary>
        protected List<Profile> _profiles;


        /// <summary>
        /// For commands with no profile: _serverProfile stays null, so their mask must leave out
        /// ProfileId and ProfileObject.
        /// </summary>
        protected ProfileCommand(string commandId, SessionAuth auth, int encodingMask)
            : this(commandId, auth, null, encodingMask) {}
        public ProfileCommand( SessionAuth auth, Profile profile, int encodingMask )
            : this(PublicID, auth, profile, encodingMask) {}
        protected ProfileCommand(string commandId, SessionAuth auth, Profile profile, int encodingMask)
            : base(commandId)
        {
            _encMask = encodingMask;
            _auth = auth;
            _serverProfile = (profile != null)
                           ? profile.Export()
                           : null;
            _serverProfiles = new List<ServerProfile>();
            _profiles = new List<Profile>();
        }
        
        #region Static

        /// <summary>
        /// ORs the elements: Profile and ProfileId give 8 | 32 = 40.
        /// </summary>
        public static int GetEncodingMask( params EncodingElements[] elements )
        {
            int returnValue = 0;
            for( int i = 0; i < elements.Length; i++ )
            {
                returnValue |= (int)elements[i];
            }

            return returnValue;
        }

        public static bool CheckMask( int mask, params EncodingElements[] elements )
        {
            int checkValue = GetEncodingMask(elements);
            // Passes only when all requested bits are in the mask: CheckMask(110, ProfileId) gives
            // 110 & 32 = 32 and passes, while CheckMask(22, ProfileId) gives 0 and fails.
            return ( ( mask & checkValue ) == checkValue );
        }

        /** Creates a new ProfileCommand instance. */
        public static ProfileCommand Create( SessionAuth auth, Profile profile, int encodingMask )
        {
            return new ProfileCommand(auth, profile, encodingMask);
        }

        /** Creates and executes a new ProfileCommand instance. */
        public static void Execute( SessionAuth auth, Profile profile, int encodingMask )
        {
            ProfileCommand command = ProfileCommand.Create(auth, profile, encodingMask);
            command.Execute();
        }
        #endregion Static

        #region Protocol Encoding
        protected override ConverterError OnProtocolEncoding()
        {
            // Clears any earlier URL and body, so each encoding starts fresh.
            transport.protocolData.Clear();
            transport.protocolData.url = "http://server-test.game-backend.example/api";
            
            // Checks run in enum order, so for UpdateProfile the path is built as player, player
            // id, profile, profile id, and then the body is filled.
            if( CheckMask(_encMask, EncodingElements.Player) )
            {
                Encode_Player();
            }

            if( CheckMask(_encMask, EncodingElements.PlayerId) )
            {
                Encode_PlayerId();
            }

            if( CheckMask(_encMask, EncodingElements.Profile) )
            {
                Encode_Profile();
            }

            if( CheckMask(_encMask, EncodingElements.Profiles) )
            {
                Encode_Profiles();
            }

            if( CheckMask(_encMask, EncodingElements.ProfileId) )
            {
                Encode_ProfileId();
            }

            if( CheckMask(_encMask, EncodingElements.ProfileObject) )
            {
                Encode_ProfileObject();
            }

            if( CheckMask(_encMask, EncodingElements.EmptyData) )
            {
                Encode_EmptyData();
            }

            return ConverterError.NoError;
        }


        #region Encoders
        private void Encode_Player()
        {
            transport.protocolData.url = UrlEncoding.AppendPathElem(transport.protocolData.url, "/player");
        }
        private void Encode_PlayerId()
        {
            // Takes the id from the auth rather than from a player object, so any mask containing
            // PlayerId needs a non-null auth.
            transport.protocolData.url = UrlEncoding.AppendPathElem(transport.protocolData.url, _auth.playerId);
        }
        private void Encode_Profile()
        {
            transport.protocolData.url = UrlEncoding.AppendPathElem(transport.protocolData.url, "/profile");
        }
        private void Encode_Profiles()
        {
            transport.protocolData.url = UrlEncoding.AppendPathElem(transport.protocolData.url, "/profiles");
        }
        private void Encode_ProfileId()
        {
            // Needs _serverProfile, so a command built without a profile must leave ProfileId out
            // of its mask.
            transport.protocolData.url = UrlEncoding.AppendPathElem(transport.protocolData.url, _serverProfile.id);
        }
        private void Encode_ProfileObject()
        {
            object objectData = Utils.EncodeProfileObject(_serverProfile);
            // The profile's fields are copied into the top level of the body rather than nested
            // under a key.
            Utils.CopyDict(objectData as Dictionary<string,object>, transport.protocolData.requestJson.deserialized);
        }
        private void Encode_EmptyData()
        {
            transport.protocolData.requestJson.deserialized.Add("empty_data", null);
        }

        #endregion

        #endregion
        #region Protocol Decoding

        protected override ConverterError OnProtocolDecoding()
        {
            // Reads the base command's baseJson; on failure the decoder's error is returned and
            // _profiles is left as it was.
            ConverterError error = ProfileDecoding.DecodeProfilesList(baseJson, ref _serverProfiles);
            if (error == ConverterError.NoError)
            {
                // Each decoded profile is wrapped in a new Profile and appended in row order.
                for (int i = 0; i < _serverProfiles.Count; i++)
                {
                    Profile profile = new Profile(_serverProfiles[i]);
                    _profiles.Add(profile);
                }

                return ConverterError.NoError;
            }

            return error;
        }
        #endregion

        protected override void OnCommunicationComplete()
        {
            // Both sync events fire only after a successful decode, with the broadcast first;
            // OnCommandComplete fires in every case.
            if (decodingError == ConverterError.NoError)
            {
                RaiseEvent(OnSyncProfileBroadcast, _profiles);
                RaiseEvent(OnSyncProfile, _profiles);
            }
            RaiseEvent(OnCommandComplete, this);
        }
    }


    public class RetrieveProfileCommand : ProfileCommand
    {
        private const string PublicID = "RetrieveProfileCommand";

        /// <summary>
        /// The path becomes the player path, the auth player id, the profile path and the profile
        /// id, with no body.
        /// </summary>
        public RetrieveProfileCommand( SessionAuth auth, Profile profile )
            : base(PublicID, auth, profile, EncodingPresets.RetrieveProfile) {}

        #region Static

        /** Creates a new RetrieveProfileCommand instance. */
        public static RetrieveProfileCommand Create( SessionAuth auth, Profile profile )
        {
            return new RetrieveProfileCommand(auth, profile);
        }

        /** Creates and executes a new RetrieveProfileCommand instance. */
        public static void Execute( SessionAuth auth, Profile profile )
        {
            RetrieveProfileCommand command = RetrieveProfileCommand.Create(auth, profile);
            command.Execute();
        }
        #endregion Static
    }

    public class RetrieveProfilesCommand : ProfileCommand
    {
        private const string PublicID = "RetrieveProfilesCommand";

        /// <summary>
        /// No profile is needed, because this preset has neither ProfileId nor ProfileObject.
        /// </summary>
        public RetrieveProfilesCommand( SessionAuth auth )
            : base(PublicID, auth, null, EncodingPresets.RetrieveProfiles) {}

        #region Static

        /** Creates a new RetrieveProfilesCommand instance. */
        public static RetrieveProfilesCommand Create( SessionAuth auth )
        {
            return new RetrieveProfilesCommand(auth);
        }

        /** Creates and executes a new RetrieveProfilesCommand instance. */
        public static void Execute( SessionAuth auth )
        {
            RetrieveProfilesCommand command = RetrieveProfilesCommand.Create(auth);
            command.Execute();
        }
        #endregion Static
    }

    public class QueryProfilesCommand : ProfileCommand
    {
        private const string PublicID = "QueryProfilesCommand";

        private string _playerId;
        private string _profileId;
        private string _facebookId;
        private string _level;

        /// <summary>
        /// Passes null auth; QueryProfiles needs no auth because PlayerId is not in its mask.
        /// </summary>
        public QueryProfilesCommand( string playerId, string profileId, string facebookId, string level )
            : base(PublicID, null, EncodingPresets.QueryProfiles)
        {
            _playerId = playerId;
            _profileId = profileId;
            _facebookId = facebookId;
            _level = level;
        }

        #region Protocol Encoding
        protected override ConverterError OnProtocolEncoding()
        {
            // The base builds the profiles path, and the filters are added only if that succeeded.
            ConverterError error = base.OnProtocolEncoding();
            if (error == ConverterError.NoError)
            {
                // Parameters are appended in a fixed order: player_id, profile_id, facebook_id,
                // level.
                transport.protocolData.url = UrlEncoding.AppendQueryElem(transport.protocolData.url, "player_id", _playerId);
                transport.protocolData.url = UrlEncoding.AppendQueryElem(transport.protocolData.url, "profile_id", _profileId);
                transport.protocolData.url = UrlEncoding.AppendQueryElem(transport.protocolData.url, "facebook_id", _facebookId);
                transport.protocolData.url = UrlEncoding.AppendQueryElem(transport.protocolData.url, "level", _level);
            }

            return error;
        }
        #endregion

        #region Static

        /** Creates a new QueryProfilesCommand instance. */
        public static QueryProfilesCommand Create( string playerId, string profileId, string facebookId, string level )
        {
            return new QueryProfilesCommand(playerId, profileId, facebookId, level);
        }

        /** Creates and executes a new QueryProfilesCommand instance. */
        public static void Execute( string playerId, string profileId, string facebookId, string level )
        {
            QueryProfilesCommand command = QueryProfilesCommand.Create(playerId, profileId, facebookId, level);
            command.Execute();
        }
        #endregion Static
    }

    public class QueryRandomProfilesCommand : ProfileCommand
    {
        private const string PublicID = "QueryRandomProfilesCommand";

        private string _excludeProfileId;
        private string _level;

        /// <summary>
        /// Reuses the QueryProfiles preset, so the base builds the profiles path that the override
        /// below extends.
        /// </summary>
        public QueryRandomProfilesCommand( string excludeProfileId, string level )
            : base(PublicID, null, EncodingPresets.QueryProfiles)
        {
            _excludeProfileId = excludeProfileId;
            _level = level;
        }

        #region Protocol Encoding
        protected override ConverterError OnProtocolEncoding()
        {
            ConverterError error = base.OnProtocolEncoding();
            if (error == ConverterError.NoError)
            {
                // Inserts "/zenmelor" right after the base URL, giving
                // .../api/zenmelor/profiles. The base string here must match the one set in
                // ProfileCommand.
                transport.protocolData.url = UrlEncoding.PrependPathElem(transport.protocolData.url, "http://server-test.game-backend.example/api", "/zenmelor");
                // The excluded profile's id is sent under the profile_id key, followed by level.
                transport.protocolData.url = UrlEncoding.AppendQueryElem(transport.protocolData.url, "profile_id", _excludeProfileId);
                transport.protocolData.url = UrlEncoding.AppendQueryElem(transport.protocolData.url, "level", _level);
            }

            return error;
        }
        #endregion

        #region Static

        /** Creates a new QueryRandomProfilesCommand instance. */
        public static QueryRandomProfilesCommand Create( string excludeProfileId, string level )
        {
            return new QueryRandomProfilesCommand(excludeProfileId, level);
        }

        /** Creates and executes a new QueryRandomProfilesCommand instance. */
        public static void Execute( string excludeProfileId, string level )
        {
            QueryRandomProfilesCommand command = QueryRandomProfilesCommand.Create(excludeProfileId, level);
            command.Execute();
        }
        #endregion Static
    }

    public class UpdateProfileCommand : ProfileCommand
    {
        private const string PublicID = "UpdateProfileCommand";

        /// <summary>
        /// The profile must already have a server id, because UpdateProfile puts that id in the
        /// path.
        /// </summary>
        public UpdateProfileCommand( SessionAuth auth, Profile profile )
            : base(PublicID, auth, profile, EncodingPresets.UpdateProfile) {}

        #region Static

        /** Creates a new UpdateProfileCommand instance. */
        public static UpdateProfileCommand Create( SessionAuth auth, Profile profile )
        {
            return new UpdateProfileCommand(auth, profile);
        }

        /** Creates and executes a new UpdateProfileCommand instance. */
        public static void Execute( SessionAuth auth, Profile profile )
        {
            UpdateProfileCommand command = UpdateProfileCommand.Create(auth, profile);
            command.Execute();
        }
        #endregion Static
    }

    public class SyncProfileCommand : ProfileCommand
    {
        private const string PublicID = "SyncProfileCommand";

        public SyncProfileCommand( SessionAuth auth, Profile profile )
            : base(PublicID, auth, profile, 0) 
        {
            // Runs after the base constructor has stored 0; encoding reads _encMask only later, so
            // the preset chosen here is the one used. A compliant profile gets the update path
            // with its id, and any other profile gets the create path. The profile must not be
            // null.
            _encMask = (profile.serverCompliant)
                     ? EncodingPresets.UpdateProfile
                     : EncodingPresets.CreateProfile;
        }

        #region Static

        /** Creates a new SyncProfileCommand instance. */
        public static SyncProfileCommand Create( SessionAuth auth, Profile profile )
        {
            return new SyncProfileCommand(auth, profile);
        }

        /** Creates and executes a new SyncProfileCommand instance. */
        public static void Execute( SessionAuth auth, Profile profile )
        {
            SyncProfileCommand command = SyncProfileCommand.Create(auth, profile);
            // Created and executed at once, so the result can only be seen through the static
            // events.
            command.Execute();
        }
        #endregion Static
    }

}
