/*
 * Fills HttpJSONProtocolData with request URLs for random, owned or queried profiles, and with the
 * URL and JSON body for syncing one profile. Each method clears the data first and returns
 * NoError.
 */
using static Multiplayer.Utils;

namespace Multiplayer.Converters.HTTPJSON
{
    public static class ProfileEncoding
    {
        public static ConverterError EncodeGetRandomProfiles(Profile profile, ref HttpJSONProtocolData protocolData)
        {
            protocolData.Clear();
            // A null profile means no profile is excluded from the random pick.
            protocolData.url = UrlEncoding.QueryRandomProfiles(profile != null ? profile.serverId : null);
            return ConverterError.NoError;
        }

        public static ConverterError EncodeGetProfiles(SessionAuth auth, Player player, Profile profile, ref HttpJSONProtocolData protocolData)
        {
            protocolData.Clear();

            // With valid auth, the player's own profiles are retrieved by the auth player id;
            // otherwise a query is built from whatever ids are at hand.
            if (auth != null && auth.valid)
            {
                string playerId = auth.playerId;
                // Here the profile is excluded only when it is server compliant, while the query
                // branch below excludes any given profile's serverId.
                string excludeProfileId = ((profile != null) && (profile.serverCompliant))
                                        ? profile.serverId
                                        : null;

                protocolData.url = UrlEncoding.RetrieveProfiles(playerId, excludeProfileId);
            }
            else
            {
                // Query profiles.
                string playerId = (player != null) && (player.serverCompliant)
                                ? player.serverId
                                : null;

                string excludeProfileId = ((profile != null))
                                        ? profile.serverId
                                        : null;

                // The player's facebookId wins when a player is given; otherwise the auth's
                // facebookId is used unless the session is anonymous.
                string facebookId = ((player != null))
                                  ? player.facebookId
                                  : ((!auth.anonymous)) ? auth.facebookId : null;

                protocolData.url = UrlEncoding.QueryProfiles(playerId, facebookId, excludeProfileId);
            }

            return ConverterError.NoError;
        }

        public static ConverterError EncodeSyncProfile(SessionAuth auth, ServerProfile serverProfile, ref HttpJSONProtocolData protocolData)
        {
            protocolData.Clear();

            // A compliant profile syncs to a URL holding its server id; a non-compliant one uses
            // the URL built from the player id alone.
            if (serverProfile.compliant)
            {
                protocolData.url = UrlEncoding.SyncProfile(auth.playerId, serverProfile.id);
            }
            else
            {
                protocolData.url = UrlEncoding.SyncProfile(auth.playerId);
            }
            
            // The encoded profile becomes the whole request body.
            protocolData.requestJson.deserialized = Utils.EncodeProfileObject(serverProfile);

            return ConverterError.NoError;
        }
    }
}
