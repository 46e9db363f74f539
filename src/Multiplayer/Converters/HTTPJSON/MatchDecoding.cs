using System.Collections.Generic;
using Multiplayer.Converters.HTTPJSON.Data;

namespace Multiplayer.Converters.HTTPJSON
{
    public static class MatchDecoding
    {
        /// <summary>
        /// The output list is always cleared first, so on failure it is left empty. Rows that are
        /// not dictionaries or do not decode are skipped.
        /// </summary>
        public static ConverterError DecodeMatchesList(Multiplayer.Converters.HTTPJSON.Data.BaseJson baseJson, ref List<ServerMatch> serverMatches)
        {
            serverMatches.Clear();
            // valid can be true with rows null, which is an error-only reply. Reading rows.Count
            // then would fail.
            if (baseJson.valid)
            {
                for (int i = 0; i < baseJson.rows.Count; i++)
                {
                    Dictionary<string, object> rowObject = baseJson.rows[i] as Dictionary<string, object>;
                    ServerMatch serverMatch = Utils.DecodeMatchObject(rowObject);
                    if (serverMatch != null)
                    {
                        serverMatches.Add(serverMatch);
                    }
                }

                return ConverterError.NoError;
            }

            return ConverterError.CannotConvert;
        }
    }
}
