/*
 * Turns the rows of a server reply into a list of ServerProfile objects.
 */
using System.Collections.Generic;
using Multiplayer.Converters.HTTPJSON.Data;

namespace Multiplayer.Converters.HTTPJSON
{
    public static class ProfileDecoding
    {
        public static ConverterError DecodeProfilesList(Multiplayer.Converters.HTTPJSON.Data.BaseJson baseJson, ref List<ServerProfile> serverProfiles)
        {
            // The list is emptied first, so on CannotConvert the caller gets an empty list.
            serverProfiles.Clear();
            if (baseJson.valid)
            {
                for (int i = 0; i < baseJson.rows.Count; i++)
                {
                    // A row that is not a string-keyed dictionary becomes null here. Any row for
                    // which DecodeProfileObject returns null is dropped, so the output may hold
                    // fewer entries than there are rows.
                    Dictionary<string, object> rowObject = baseJson.rows[i] as Dictionary<string, object>;
                    ServerProfile serverProfile = Multiplayer.Utils.DecodeProfileObject(rowObject);
                    if (serverProfile != null)
                    {
                        serverProfiles.Add(serverProfile);
                    }
                }

                return ConverterError.NoError;
            }

            return ConverterError.CannotConvert;
        }
    }
}
