/*
 * Builds and runs player requests whose URL path and JSON body are selected by a bit mask of
 * EncodingElements. OnProtocolEncoding starts from a fixed base URL and, for each bit that is set,
 * appends a path element or adds a body entry. This always happens in enum order, so the order in
 * which bits were combined does not matter. OnProtocolDecoding reads the player rows of the reply
 * and imports the first into the given player. OnCommunicationComplete raises the sync events on
 * success and the completion event in every case.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Multiplayer.Converters.HTTP;
using J = Multiplayer.Converters.HTTPJSON.SessionAuthConverter;
using Multiplayer.Converters.HTTPJSON;
using static Multiplayer.Utils;

namespace Multiplayer
{
    public class PlayerCommand : MultiplayerCommand
    {
        public enum EncodingElements
        {
            /// <summary>
            /// Values start at 2, so bit 0 is never used; each name maps to one encoder below.
            /// </summary>
            Auth = 1 << 1,
            Player = 1 << 2,
            AuthId = 1 << 3,
            PlayerId = 1 << 4,
            PlayerData = 1 << 5,
            AuthData = 1 << 6,
            NotificationsData = 1 << 7,
            PlayerObject = 1 << 8,
            EmptyData = 1 << 9,
        }

        public static class EncodingPresets
        {
            /// <summary>
            /// Equals 2 | 32 | 64 | 128 = 226: the auth path, with player and auth data in the
            /// body.
            /// </summary>
            public const int AuthPlayer = (int)( EncodingElements.Auth | EncodingElements.PlayerData | EncodingElements.AuthData | EncodingElements.NotificationsData );
            public const int CreatePlayer = (int)( EncodingElements.Player | EncodingElements.PlayerObject );
            /// <summary>
            /// Equals 4 | 16 | 256 = 276: the player path followed by the player's server id, with
            /// the player's fields copied into the body.
            /// </summary>
            public const int SyncPlayer = (int)( EncodingElements.Player | EncodingElements.PlayerId | EncodingElements.PlayerObject );
            public const int RetrievePlayer = (int)( EncodingElements.Player | EncodingElements.PlayerId );
        }

        public event Action<PlayerCommand> OnCommandComplete;

        
        /// <summary>
        /// Static, so each subscriber hears every PlayerCommand's successful sync, while
        /// OnSyncPlayer reaches only this instance's subscribers.
        /// </summary>
        public static event Action<Player> OnSyncPlayerBroadcast;
        public event Action<Player> OnSyncPlayer;

        private const string PublicID = "PlayerCommand";
        protected int _encMask;


        protected SessionAuth _auth;
        protected Player _player;
        /// <summary>
        /// Exported once in the constructor; the body encoders use this export, not the current
        /// state of _player.
        /// </summary>
        protected ServerPlayer _serverPlayer;
        protected List<ServerPlayer> _serverPlayers;
		
        public PlayerCommand( SessionAuth auth, Player player, int encodingMask )
            : this(PublicID, auth, player, encodingMask) {}
        protected PlayerCommand(string commandId, SessionAuth auth, Player player, int encodingMask) : base(commandId)
        {
            _encMask = encodingMask;
            _auth = auth;
            _player = player;
            _serverPlayer = (player != null)
                          ? player.Export()
                          : null;
            // Starts empty and is refilled by decoding.
            _serverPlayers = new List<ServerPlayer>();
        }
		#region Static

		/** Creates a new PlayerCommand instance. */
        public static PlayerCommand Create( SessionAuth auth, Player player, int encodingMask )
		{
            return new PlayerCommand(auth, player, encodingMask);
		}

		/** Creates and executes a new PlayerCommand instance. */
        public static void Execute( SessionAuth auth, Player player, int encodingMask )
		{
            PlayerCommand command = PlayerCommand.Create(auth, player, encodingMask);
			command.Execute();
		}

        /// <summary>
        /// ORs the given elements: Player and PlayerId give 4 | 16 = 20, and no elements give 0.
        /// </summary>
        public static int GetEncodingMask( params EncodingElements[] elements )
        {
            int returnValue = 0;
            for (int i = 0; i < elements.Length; i++)
                returnValue |= (int)elements[i];

            return returnValue;
        }

        public static bool CheckMask( int mask, params EncodingElements[] elements )
        {
            int checkValue = GetEncodingMask(elements);
            // True only if every requested bit is set: CheckMask(226, Auth) computes 226 & 2 = 2
            // and passes, while CheckMask(226, Player) gives 0 and fails. An empty element list
            // always passes.
            return ( mask & checkValue ) == checkValue;
        }
		#endregion Static
        #region Protocol Encoding
        protected override ConverterError OnProtocolEncoding()
        {
            // Cleared first, so a repeated execution does not inherit an earlier URL or body.
            transport.protocolData.Clear();
            transport.protocolData.url = "https://server-test.game-backend.example/api";
            
            // The order of these checks fixes the URL: the auth or player path first, then the
            // auth id, then the player id.
            if (CheckMask(_encMask, EncodingElements.Auth))
            {
                Encode_Auth();
            }

            if (CheckMask(_encMask, EncodingElements.Player))
            {
                Encode_Player();
            }

            if (CheckMask(_encMask, EncodingElements.AuthId))
            {
                Encode_AuthId();
            }

            if (CheckMask(_encMask, EncodingElements.PlayerId))
            {
                Encode_PlayerId();
            }

            if (CheckMask(_encMask, EncodingElements.PlayerData))
            {
                Encode_PlayerData();
            }

            if (CheckMask(_encMask, EncodingElements.AuthData))
            {
                Encode_AuthData();
            }
						
            if (CheckMask(_encMask, EncodingElements.NotificationsData))
            {
                Encode_NotificationsData();
            }

            if (CheckMask(_encMask, EncodingElements.PlayerObject))
            {
                Encode_PlayerObject();
            }

            if (CheckMask(_encMask, EncodingElements.EmptyData))
            {
                Encode_EmptyData();
            }

            return ConverterError.NoError;
        }


        #region Encoders
        private void Encode_Auth()
        {
            transport.protocolData.url = UrlEncoding.AppendPathElem(transport.protocolData.url, "/auth");
        }
        private void Encode_Player()
        {
            transport.protocolData.url = UrlEncoding.AppendPathElem(transport.protocolData.url, "/player");
        }
        private void Encode_AuthId()
        {
            // Requires a non-null _auth whenever AuthId is in the mask.
            transport.protocolData.url = UrlEncoding.AppendPathElem(transport.protocolData.url, _auth.playerId);
        }
        private void Encode_PlayerId()
        {
            // Requires a non-null player whenever PlayerId is in the mask.
            transport.protocolData.url = UrlEncoding.AppendPathElem(transport.protocolData.url, _player.serverId);
        }

        private void Encode_PlayerData()
        {
            object objectData = Utils.EncodePlayerObject(_serverPlayer);
            // Nests the exported player under the "player" key, whereas Encode_PlayerObject
            // spreads its fields at the top level of the body.
            transport.protocolData.requestJson.deserialized.Add("player", objectData);
        }

				private void Encode_AuthData()
				{
            object objectData = Utils.EncodeAuthObject(_player, _auth);
            // The auth object is built from both _player and _auth and stored under "auth_data".
            transport.protocolData.requestJson.deserialized.Add("auth_data", objectData);
				}

				private void Encode_NotificationsData()
				{
				}
        
        private void Encode_PlayerObject()
        {
            object objectData = Utils.EncodePlayerObject(_serverPlayer);
            Utils.CopyDict(objectData as Dictionary<string,object>, transport.protocolData.requestJson.deserialized);
        }

        private void Encode_EmptyData()
        {
            // Adds an "empty_data" key whose value is null.
            transport.protocolData.requestJson.deserialized.Add("empty_data", null);
        }
        #endregion

        #endregion
        #region Protocol Decoding

        protected override ConverterError OnProtocolDecoding()
        {
            // Decodes the reply held in baseJson by the base command; a failure returns the
            // decoder's error unchanged.
            ConverterError error = J.DecodePlayersList(baseJson, ref _serverPlayers);
            if (error == ConverterError.NoError)
            {
                // Only the first row is imported, and only when a player was given.
                if (_player != null && _serverPlayers.Count > 0)
                    _player.Import(_serverPlayers[0]);

                return ConverterError.NoError;
            }

            return error;
        }
        #endregion
	
		protected override void OnCommunicationComplete()
		{
			if (decodingError == ConverterError.NoError)
			{
				// The static broadcast goes out before the instance event; both fire only when
				// decoding succeeded, and both carry the same player object.
				RaiseEvent(OnSyncPlayerBroadcast, _player); 
				RaiseEvent(OnSyncPlayer, _player);
			}
			// Raised whether or not decoding succeeded, so listeners must check the command's
			// outcome themselves.
			RaiseEvent(OnCommandComplete, this);
		}
    }
}
