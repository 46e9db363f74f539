/*
 * Builds the request for listing a profile's matches: the data is cleared first and given a query
 * URL only when the session auth is valid.
 */
using static Multiplayer.Utils;

namespace Multiplayer.Converters.HTTPJSON
{
    public static class MatchEncoding
    {
        public static ConverterError EncodeGetMatches(SessionAuth auth, Profile profile, ref HttpJSONProtocolData protocolData)
        {
            // Cleared before the check, so an invalid auth returns CannotConvert with emptied
            // protocol data.
            protocolData.Clear();
            if (auth.valid)
            {
                protocolData.url = UrlEncoding.QueryMatches(profile.serverId, null);
                return ConverterError.NoError;
            }

            return ConverterError.CannotConvert;
        }
    }
}
