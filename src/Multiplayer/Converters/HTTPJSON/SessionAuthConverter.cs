/*
 * Encodes the auth request from a player and session auth. It decodes server replies either into a
 * player plus a new session auth, or into a list of ServerPlayer objects.
 */
using System.Collections.Generic;
using static Multiplayer.Utils;

namespace Multiplayer.Converters.HTTPJSON
{
    public static class SessionAuthConverter
    {
		public static ConverterError Encode( Player player, SessionAuth auth, ref HttpJSONProtocolData protocolData )
		{
			// Clear runs before the URL and body are set, so no earlier state is sent.
			protocolData.Clear();
			protocolData.url = UrlEncoding.Auth();

			protocolData.requestJson.deserialized = Utils.EncodeAuthObject(player, auth);
			return ConverterError.NoError;
		}

        public static ConverterError Decode(Multiplayer.Converters.HTTPJSON.Data.BaseJson baseJson, ref Player player, ref SessionAuth auth)
        {
            // Only the first row is read and later rows are ignored. This checks rows directly
            // rather than the valid property used by DecodePlayersList.
            if ((baseJson.rows != null) && (baseJson.rows.Count > 0))
            {
                ServerPlayer spObject = Multiplayer.Utils.DecodePlayerObject(baseJson.rows[0] as Dictionary<string, object>);
                if (spObject != null)
                {
                    // Both ref arguments are replaced with new objects; the new SessionAuth is
                    // built from the decoded id and the previous auth.
                    player = new Player(spObject);
                    auth = new SessionAuth(0, spObject.id, auth);
                    return ConverterError.NoError;
                }
            }

            return ConverterError.CannotConvert;
        }
		
		public static ConverterError DecodePlayersList(Multiplayer.Converters.HTTPJSON.Data.BaseJson baseJson, ref List<ServerPlayer> serverPlayers)
		{
			// Emptied first, so a CannotConvert result leaves an empty list; rows whose decode
			// yields null are skipped.
			serverPlayers.Clear();
			if (baseJson.valid)
			{
				for (int i = 0; i < baseJson.rows.Count; i++)
				{
					Dictionary<string, object> rowObject = baseJson.rows[i] as Dictionary<string, object>;
					ServerPlayer serverPlayer = Multiplayer.Utils.DecodePlayerObject(rowObject);
					if (serverPlayer != null)
					{
						serverPlayers.Add(serverPlayer);
					}
				}

				return ConverterError.NoError;
			}

			return ConverterError.CannotConvert;
		}
    }
}
