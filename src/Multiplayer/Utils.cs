/*
 * Static helpers for the multiplayer layer: null-safe delegate raising, dictionary copying and
 * lookup, editor-only file logging, conversion between deserialized JSON (Dictionary<string,
 * object> and List<object>) and the Server* model types, REST URL building and byte-order
 * conversion. The decoders nest: DecodeMatchObject calls the profile, player and turn decoders, a
 * turn calls DecodeSlotObject, and profiles, matches and slots hand their data blobs to
 * DecodeDataObject. Missing keys fall back to defaults, but numeric fields go through int.Parse
 * and enum fields through Enum.Parse, so malformed values throw instead of defaulting, and list
 * entries that decode to null are dropped.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Multiplayer.Converters.HTTPJSON.Data;
using System.Diagnostics; //for Conditionals

namespace Multiplayer
{
    /**
     *  Multiplayer's static Utils.
     */
    public static class Utils
    {
        /**
         *  Custom action raiser. Invokes action.Invoke() if it's not null.
         */
        public static void Raise(Action action)
        {
            // Copying to a local before the null test keeps a delegate removed by another thread
            // between the test and the call from turning into a null invocation; the overloads
            // below do the same.
            Action temp_action = action;
            if(temp_action != null)
            {
                temp_action();
            }
        }

        /**
         * Custom action raiser. Raises action with specified parameter.
         */
        public static void Raise<T>(Action<T> action, T param)
        {
            Action<T> temp_action = action;
            if (temp_action != null)
            {
                temp_action(param);
            }
        }

        /**
         * Custom action raiser. Raises action with specified parameters.
         */
        public static void Raise<T1,T2>(Action<T1, T2> action, T1 param1, T2 param2)
        {
            Action<T1, T2> temp_action = action;
            if (temp_action != null)
            {
                temp_action(param1, param2);
            }
        }

        /**
         * Dictionary value retriever. Tries to get a value of specified key in given dictionary.
         * Returns value if present in dictionary, default value otherwise.
         * This method is a dictionary-safe version of a classic getValue().
         */
        public static TReturn TryGetValue<TKey,TValue,TReturn>(Dictionary<TKey,TValue> dict, TKey search_key, TReturn default_val) where TReturn : class
        {
            // The value is cast with as, so a key that exists but holds something other than a
            // TReturn gives null, not default_val; default_val is returned only when the key is
            // absent.
            return dict.ContainsKey(search_key) ? dict[search_key] as TReturn : default_val;
        }

        public static void CopyDict(Dictionary<string, object> src, Dictionary<string, object> dst)
        {
            // Clearing first makes dst an exact shallow copy whose values are shared references,
            // not clones. Passing the same dictionary as src and dst leaves it empty.
            dst.Clear();
            foreach (KeyValuePair<string, object> kvp in src)
            {
                dst.Add(kvp.Key, kvp.Value);
            }
        }

        /**
         * Log file helper functions.
         */
        [Conditional("UNITY_EDITOR")]
        public static void WriteLog(string message)
        {
        }

        /// <summary>
        /// Conditional removes every call to this method, arguments included, from code compiled
        /// without the UNITY_EDITOR symbol, so player builds never touch the file system here.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        public static void WriteLog(string logfile, string message)
        {
            StreamWriter stream = null;

            //create or open logfile
            if (!File.Exists(logfile))
            {
                stream = File.CreateText(logfile);
            }
            else
            {
                stream = File.AppendText(logfile);
            }

            //make log entry
            if (stream != null)
            {
                // Each line reads [local time] message and is also echoed to the Unity console.
                string entry = "[" + DateTime.Now.ToString() + "] " + message;
                UnityEngine.Debug.Log(entry);
                stream.WriteLine(entry);
                stream.Close();
                stream.Dispose();
            }
        }

        /**
         * Base json decoder.
         */
        public static BaseJson DecodeResponseBaseJson(Dictionary<string,object> deserialized_json)
        {
            // Absent counters become 0 and an absent error_code becomes 200, while absent rows
            // stay null; a present non-numeric value makes int.Parse throw FormatException.
            BaseJson resultBaseJson = new BaseJson()
            {
                rows = DictionaryTool.GetValueClass<List<object>>(deserialized_json, "rows", null),
                page = int.Parse(DictionaryTool.GetValueString(deserialized_json, "page", "0")),
                rows_per_page = int.Parse(DictionaryTool.GetValueString(deserialized_json, "rows_per_page", "0")),
                count = int.Parse(DictionaryTool.GetValueString(deserialized_json, "count", "0")),
                error_code = int.Parse(DictionaryTool.GetValueString(deserialized_json, "error_code", "200")),
                error_message = DictionaryTool.GetValueString(deserialized_json, "error_message", string.Empty),
            };
            return resultBaseJson;
        }
        /**
         * Server json objects decoders.
         */
        public static ServerProfile DecodeProfileObject(Dictionary<string, object> dict)
        {
            ServerProfile decoded_profile = null;
            //basic request data gathering
            string profile_id = DictionaryTool.GetValueString(dict, "id", string.Empty);
            // An empty or missing id falls back to the profile_id key, so either key fills the
            // same field.
            profile_id = string.IsNullOrEmpty(profile_id) ? DictionaryTool.GetValueString(dict, "profile_id", string.Empty) : profile_id;
            string player_id = DictionaryTool.GetValueString(dict, "player_id", string.Empty);
            // profile_data is decoded further down through DecodeDataObject with default version
            // 1, buffer version 1 and buffer size 32, and an empty status becomes
            // ServerProfileStatus.PopulationPhase.
            object profile_data = DictionaryTool.GetValue(dict, "profile_data", null);
            string profile_status = DictionaryTool.GetValueString(dict, "status", string.Empty);
            string facebook_id = DictionaryTool.GetValueString(dict, "facebook_id", string.Empty);
            string facebook_name = DictionaryTool.GetValueString(dict, "facebook_name", string.Empty);
            string facebook_pic_url = DictionaryTool.GetValueString(dict, "facebook_pic_url", string.Empty);
            // Only a value parsing to exactly 1 means frozen: "0" or "2" give false, and a
            // non-numeric value throws.
            bool profile_freezed = int.Parse(DictionaryTool.GetValueString(dict, "freezed", "0")) == 1 ? true : false;
            string profile_level_str = DictionaryTool.GetValueString(dict, "level", "0");
            // Missing timestamps default to the current local time in yyyy-MM-dd HH:mm:ss text
            // form, the same default every decoder here uses.
            string creation_date = DictionaryTool.GetValueString(dict, "creation_date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            string last_update = DictionaryTool.GetValueString(dict, "last_update", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            //decode base data object
            ServerBaseData profileData = DecodeDataObject(profile_data as Dictionary<string, object>, 1, 1, 32);

            //convert from temporary parameters
            ServerProfileStatus status = profile_status.Length > 0 ? (ServerProfileStatus)Enum.Parse(typeof(ServerProfileStatus), profile_status) : ServerProfileStatus.PopulationPhase;

            //create profile
            decoded_profile = new ServerProfile(player_id, profile_id, status, profileData, facebook_id, facebook_name, facebook_pic_url, profile_freezed, creation_date, last_update);
            // An empty level string gives 0 instead of letting int.Parse throw.
            decoded_profile.level = profile_level_str.Length > 0 ? int.Parse(profile_level_str) : 0;

            return decoded_profile;
        }

        public static ServerMatch DecodeMatchObject(Dictionary<string, object> dict)
        {
            ServerMatch decoded_match = null;
            //basic request data gathering
            string match_id = DictionaryTool.GetValueString(dict, "id", string.Empty);
            string owner_profile_id = DictionaryTool.GetValueString(dict, "owner_profile_id", string.Empty);
            // The status name is later read with Enum.Parse, which is case-sensitive and throws
            // ArgumentException for a name that ServerMatchStatus lacks; an empty status becomes
            // default(ServerMatchStatus).
            string match_status = DictionaryTool.GetValueString(dict, "status", string.Empty);
            string creation_date = DictionaryTool.GetValueString(dict, "creation_date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            string last_update = DictionaryTool.GetValueString(dict, "last_update", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            // An absent type becomes 0.
            int match_type = int.Parse(DictionaryTool.GetValueString(dict, "type", "0"));

            //decode match data object
            object match_data = DictionaryTool.GetValue(dict, "match_data", null);
            ServerBaseData matchData = DecodeDataObject(match_data as Dictionary<string, object>, 1, 1, 32);

            //decode profile list
            List<ServerProfile> profiles_list = new List<ServerProfile>();
            // A missing list leaves profiles_list empty rather than null, and the same holds for
            // invites and turns below.
            List<object> profiles_list_object = DictionaryTool.GetValueClass<List<object>>(dict, "profiles_list", null);
            if(profiles_list_object != null)
            {
                for(int i=0; i < profiles_list_object.Count; ++i)
                {
                    // Entries that are not dictionaries become null through the as-cast.
                    Dictionary<string, object> profile_object = profiles_list_object[i] as Dictionary<string, object>;
                    ServerProfile profile = DecodeProfileObject(profile_object);
                    // Null results are dropped, so the decoded list can be shorter than the source
                    // and indexes need not match.
                    if(profile != null)
                    {
                        profiles_list.Add(profile);
                    }
                }
            }

            //decode invite list
            List<ServerPlayer> invite_list = new List<ServerPlayer>();
            // DecodePlayerObject returns null for players without a facebook_id, so such invites
            // are left out of invite_list.
            List<object> invite_list_object = DictionaryTool.GetValueClass<List<object>>(dict, "invite_list", null);
            if (invite_list_object != null)
            {
                for (int i = 0; i < invite_list_object.Count; ++i)
                {
                    Dictionary<string, object> player_object = invite_list_object[i] as Dictionary<string, object>;
                    ServerPlayer player = DecodePlayerObject(player_object);
                    if (player != null)
                    {
                        invite_list.Add(player);
                    }
                }
            }

            //decode turns list
            List<ServerTurn> turn_list = new List<ServerTurn>();
            // Turns without an id decode to null and are left out.
            List<object> turns_list_object = DictionaryTool.GetValueClass<List<object>>(dict, "turns", null);
            if (turns_list_object != null)
            {
                for (int i = 0; i < turns_list_object.Count; ++i)
                {
                    Dictionary<string, object> turn_object = turns_list_object[i] as Dictionary<string, object>;
                    ServerTurn turn = DecodeTurnObject(turn_object);
                    if (turn != null)
                    {
                        turn_list.Add(turn);
                    }
                }
            }

            //create match
            decoded_match = new ServerMatch(match_id, match_type, match_status.Length > 0 ? (ServerMatchStatus)Enum.Parse(typeof(ServerMatchStatus), match_status) : default(ServerMatchStatus), profiles_list, invite_list, turn_list, matchData, owner_profile_id, creation_date, last_update);

            return decoded_match;
        }

        public static ServerPlayer DecodePlayerObject(Dictionary<string, object> dict)
        {
            ServerPlayer decoded_player = null;
            //basic request data gathering
            string player_id = DictionaryTool.GetValueString(dict, "id", "invalid-server-object-id");
            string facebook_id = DictionaryTool.GetValueString(dict, "facebook_id", string.Empty);
            string facebook_name = DictionaryTool.GetValueString(dict, "facebook_name", string.Empty);
            string facebook_pic_url = DictionaryTool.GetValueString(dict, "facebook_pic_url", string.Empty);
            string creation_date = DictionaryTool.GetValueString(dict, "creation_date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            string last_update = DictionaryTool.GetValueString(dict, "last_update", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            //decode player from data
            if (facebook_id.Length > 0)
            {
                // A player is built only when facebook_id is non-empty; otherwise the result is
                // null.
                decoded_player = new ServerPlayer(player_id, facebook_id, facebook_name, facebook_pic_url, creation_date, last_update);
            }

            return decoded_player;
        }

        public static ServerTurn DecodeTurnObject(Dictionary<string, object> dict)
        {
            ServerTurn decoded_turn = null;
            //basic request data gathering
            string turn_id = DictionaryTool.GetValueString(dict, "id", string.Empty);
            // An empty status becomes ServerTurnStatus.Null; any other name goes through
            // case-sensitive Enum.Parse.
            string turn_status = DictionaryTool.GetValueString(dict, "status", string.Empty);
            string creation_date = DictionaryTool.GetValueString(dict, "creation_date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            string last_update = DictionaryTool.GetValueString(dict, "last_update", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            //convert from temporary parameters
            ServerTurnStatus status = turn_status.Length > 0 ? (ServerTurnStatus)Enum.Parse(typeof(ServerTurnStatus), turn_status) : ServerTurnStatus.Null;

            //decode slot list
            List<ServerSlot> slot_list = new List<ServerSlot>();
            // Slots without a profile_id decode to null and are dropped.
            List<object> slots_list_object = DictionaryTool.GetValueClass<List<object>>(dict, "slots", null);
            if (slots_list_object != null)
            {
                for (int i = 0; i < slots_list_object.Count; ++i)
                {
                    Dictionary<string, object> slot_object = slots_list_object[i] as Dictionary<string, object>;
                    ServerSlot slot = DecodeSlotObject(slot_object);
                    if (slot != null)
                    {
                        slot_list.Add(slot);
                    }
                }
            }

            //create turn
            if(turn_id.Length > 0)
            {
                // The slot list is copied into an array; a turn with an empty id is discarded as
                // null even if it had slots.
                decoded_turn = new ServerTurn(turn_id, status, slot_list.ToArray(), creation_date, last_update);
            }

            return decoded_turn;
        }

        public static ServerSlot DecodeSlotObject(Dictionary<string, object> dict)
        {
            ServerSlot decoded_slot = null;
            //basic request data gathering
            string slot_profile_id = DictionaryTool.GetValueString(dict, "profile_id", string.Empty);
            string slot_status = DictionaryTool.GetValueString(dict, "status", string.Empty);
            string creation_date = DictionaryTool.GetValueString(dict, "creation_date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            string last_update = DictionaryTool.GetValueString(dict, "last_update", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            //decode slot data object
            object slot_data = DictionaryTool.GetValue(dict, "slot_data", null);

            //create slot
            if (slot_profile_id.Length > 0)
            {
                // Slots get a default buffer size of 16, half the 32 used for profiles and
                // matches.
                ServerBaseData slotData = DecodeDataObject(slot_data as Dictionary<string, object>, 1, 1, 16);
                //convert from temporary parameters
                ServerSlotStatus status = slot_status.Length > 0 ? (ServerSlotStatus)Enum.Parse(typeof(ServerSlotStatus), slot_status) : ServerSlotStatus.Null;

                decoded_slot = new ServerSlot(slot_profile_id, status, slotData, creation_date, last_update);
            }

            return decoded_slot;
        }

        /**
         * Object to json encoders.
         */
        public static Dictionary<string, object> EncodeProfileObject(ServerProfile profile)
        {
            // Only profile_data, level and status are sent; ids and the other profile fields never
            // leave through this encoder. status is written as its enum name so
            // DecodeProfileObject's Enum.Parse can read it back.
            Dictionary<string, object> encoded_object = new Dictionary<string, object>();
            encoded_object.Add("profile_data", EncodeDataObject(profile.profileData));
            encoded_object.Add("level", profile.level);
            encoded_object.Add("status", profile.status.ToString());
            return encoded_object;
        }

        /**
         * Base object to json decoders.
         */
        public static ServerBaseData DecodeDataObject(Dictionary<string, object> dict, int defaultVersion, int defaultBufferVersion, int defaultBufferSize)
        {
            //basic request data gathering
            int data_version = int.Parse(DictionaryTool.GetValueString(dict, "version", defaultVersion.ToString()));
            // data_version is used only together with a non-empty base64 data_buffer; without one
            // the blob is rebuilt from the default buffer version and size. Example: {"version":
            // "3"} with no buffer, decoded for a profile, gives ServerBaseData(1, 32) and the 3 is
            // discarded. Invalid base64 makes Convert.FromBase64String throw FormatException.
            string data_buffer = DictionaryTool.GetValueString(dict, "data_buffer", string.Empty);
            ServerBaseData decoded_data = data_buffer.Length > 0 ? new ServerBaseData(data_version, Convert.FromBase64String(data_buffer)) : new ServerBaseData(defaultBufferVersion, defaultBufferSize);
            object custom_fields = DictionaryTool.GetValue(dict, "custom_fields", null);
            if (custom_fields != null)
            {
                // A custom_fields value that is not a Dictionary<string, object> leaves
                // fields_dict null, and the foreach then throws NullReferenceException.
                Dictionary<string, object> fields_dict = custom_fields as Dictionary<string, object>;
                foreach (KeyValuePair<string, object> custom_field in fields_dict)
                {
                    // Add throws ArgumentException if decoded_data.fields already holds the key.
                    decoded_data.fields.Add(custom_field.Key, custom_field.Value);
                }
            }

            return decoded_data;
        }

        /**
         * Data and auth objects to json encoders.
         */
        public static Dictionary<string, object> EncodeDataObject(ServerBaseData serverBaseData)
        {
            Dictionary<string, object> encoded_object = new Dictionary<string, object>();
            // Writes the same three keys DecodeDataObject reads, with the buffer base64-encoded.
            encoded_object.Add("version", serverBaseData.version);
            encoded_object.Add("data_buffer", DataBuffer.ConvertToBase64(serverBaseData.buffer));
            // The fields dictionary is stored by reference, so later edits to
            // serverBaseData.fields show in the encoded object.
            encoded_object.Add("custom_fields", serverBaseData.fields);
            return encoded_object;
        }

        public static Dictionary<string, object> EncodeAuthObject(Player player, SessionAuth auth)
        {
            Dictionary<string, object> encoded_object = new Dictionary<string, object>();
            // The player is first exported to a ServerPlayer, so the body carries only the three
            // fields EncodePlayerObject writes plus the token.
            encoded_object.Add("player", EncodePlayerObject(player.Export()));
            encoded_object.Add("auth_data", EncodeAuthDataObject(auth.facebookToken));
            return encoded_object;
        }

        public static Dictionary<string, object> EncodePlayerObject(ServerPlayer player)
        {
            Dictionary<string, object> encoded_object = new Dictionary<string, object>();
            // The player id is not written; these are the keys DecodePlayerObject reads back.
            encoded_object.Add("facebook_id", player.facebookId);
            encoded_object.Add("facebook_name", player.facebookName);
            encoded_object.Add("facebook_pic_url", player.facebookPicUrl);
            return encoded_object;
        }

        public static Dictionary<string, object> EncodeAuthDataObject(string facebookToken)
        {
            Dictionary<string, object> encoded_object = new Dictionary<string, object>();
            encoded_object.Add("facebook_token", facebookToken);
            return encoded_object;
        }

        /**
         * List data to json encoders.
         */
        public static List<object> EncodeJoinListObject(ServerProfile[] profiles)
        {
            // Each profile becomes a one-key object {"profile_id": id}; a null array or null
            // element throws.
            List<object> encoded_list = new List<object>();
            for (int i = 0; i < profiles.Length; ++i)
            {
                Dictionary<string, object> profile_object = new Dictionary<string, object>();
                profile_object.Add("profile_id", profiles[i].id);
                encoded_list.Add(profile_object);
            }
            return encoded_list;
        }

        public static List<object> EncodeInviteListObject(ServerPlayer[] invites)
        {
            List<object> encoded_list = new List<object>();
            for (int i = 0; i < invites.Length; ++i)
            {
                // Reuses EncodePlayerObject so each invite has the keys DecodePlayerObject
                // expects.
                Dictionary<string, object> player_object = EncodePlayerObject(invites[i]);
                encoded_list.Add(player_object);
            }
            return encoded_list;
        }

        //tools to manage REST urls and content
        public static class UrlEncoding
        {
            /// <summary>
            /// Every URL builder below starts from this constant.
            /// </summary>
            public const string BASE_URL = "https://api-test.gameserver.example/api";

            public static string Auth()
            {
                return BASE_URL + "/auth";
            }

            public static string RetrieveProfiles(string playerId, string profileId)
            {
                string result = BASE_URL;
                // Tags are inserted first and substituted last. Example: playerId p1 with
                // profileId 7 gives BASE_URL/player/p1/profile/7, and with an empty profileId
                // gives BASE_URL/player/p1/profiles, where the {profile_id} replacement finds
                // nothing.
                result = AppendPathElem(result, "/player/{player_id}");
                if (!string.IsNullOrEmpty(profileId))
                {
                    result = AppendPathElem(result, "/profile/{profile_id}");
                }
                else
                {
                    result = AppendPathElem(result, "/profiles");
                }
                result = ReplaceTaggedElem(result, "{player_id}", playerId);
                result = ReplaceTaggedElem(result, "{profile_id}", profileId);
                return result;
            }

            public static string QueryProfiles(string playerId, string facebookId, string profileId)
            {
                bool hasPlayerId = !string.IsNullOrEmpty(playerId);
                bool hasFacebookId = !string.IsNullOrEmpty(facebookId);
                bool hasProfileId = !string.IsNullOrEmpty(profileId);

                string url = BASE_URL;
                // Each non-empty id becomes a query parameter in a fixed order. Example: playerId
                // a, empty facebookId and profileId c give
                // BASE_URL/profiles?player_id=a&profile_id=c; with all three empty the URL has no
                // query.
                url = AppendPathElem(url, "/profiles");
                if (hasPlayerId)
                {
                    url = AppendQueryElem(url, "player_id", playerId);
                }
                if (hasFacebookId)
                {
                    url = AppendQueryElem(url, "facebook_id", facebookId);
                }
                if (hasProfileId)
                {
                    url = AppendQueryElem(url, "profile_id", profileId);
                }
                return url;
            }

            public static string QueryRandomProfiles(string profileId)
            {
                string result = BASE_URL;
                result = AppendPathElem(result, "/zenmelor");
                result = AppendPathElem(result, "/profiles");
                if (!string.IsNullOrEmpty(profileId))
                {
                    result = AppendQueryElem(result, "profile_id", profileId);
                }
                return result;
            }

            //Old profile sync
            public static string SyncProfile(string playerId)
            {
                // Replace binds to the string literal before the concatenation, which gives the
                // same result as replacing afterwards because BASE_URL holds no tag.
                return BASE_URL + "/player/{player_id}/profile".Replace("{player_id}", playerId);
            }


            //New profile sync with player_id inside
            public static string SyncProfile(string playerId, string profileId)
            {
                return BASE_URL + "/player/{player_id}/profile/{profile_id}".Replace("{player_id}", playerId).Replace("{profile_id}", profileId);
            }


            public static string QueryMatches(string profileId, string matchId)
            {
                bool hasProfileId = !string.IsNullOrEmpty(profileId);
                bool hasMatchId = !string.IsNullOrEmpty(matchId);

                // Example: both ids give /matches?profile_id=P&id=M, only a match id gives
                // /matches?id=M, and neither gives plain /matches; the match is filtered by the
                // key id.
                string url =  BASE_URL + "/matches" + (hasProfileId || hasMatchId ? "?" : string.Empty)
                                                        + (hasProfileId ? "profile_id=" + profileId : string.Empty)
                                                        + (hasProfileId && hasMatchId ? "&" : string.Empty)
                                                        + (hasMatchId ? "id=" + matchId : string.Empty);

                return url;
            }
            public static string ReplaceTaggedElem(string url, string elem_tag, string elem_value)
            {
                string result = url;
                // Every occurrence of the tag is replaced, with ordinal matching.
                result = result.Replace(elem_tag, elem_value);
                return result;
            }

            public static string PrependPathElem(string url, string baseUrl, string elem)
            {
                // An elem made only of slashes is ignored and url comes back unchanged, as it also
                // does when baseUrl is not found in url.
                if (elem.TrimStart('/').TrimEnd('/').Length > 0) //if no chars are specified, just discard
                {
                    string preElem = AppendPathElem(baseUrl, elem);
                    int found_uri = url.IndexOf(baseUrl);
                    if (found_uri > -1)
                    {
                        // Everything after baseUrl is reattached behind the new element. Example:
                        // url B/x, baseUrl B and elem v2 give preElem B/v2 and trimAfter /x, so
                        // the result is B/v2/x.
                        string trimAfter = url.Substring(baseUrl.Length, url.Length - baseUrl.Length);
                        if (trimAfter.Length > 0)
                        {
                            return preElem + (!preElem.EndsWith("/") && !trimAfter.StartsWith("/") ? "/" : string.Empty) + trimAfter;
                        }
                        else
                        {
                            return preElem;
                        }
                    }
                }
                return url;
            }

            public static string AppendPathElem(string url, string elem)
            {
                // Null, empty or slash-only elements are skipped, so optional segments can be
                // passed through unchecked.
                if (!string.IsNullOrEmpty(elem) && elem.TrimStart('/').TrimEnd('/').Length > 0) //if no chars are specified, just discard
                {
                    // A slash is added only when neither side has one: a + b gives a/b, a/ + b
                    // gives a/b, and a/ + /b keeps both slashes as a//b.
                    return url + (!url.EndsWith("/") && !elem.StartsWith("/") ? "/" : string.Empty) + elem;
                }
                return url;
            }

            public static string AppendQueryElem(string url, string query_key, string query_value)
            {
                // An empty key or value leaves the URL unchanged, which is how the builders skip
                // optional parameters.
                if (!string.IsNullOrEmpty(query_key) && !string.IsNullOrEmpty(query_value))
                {
                    // A trailing ? counts as no query yet and is trimmed before ? is added again.
                    // Example: u gives u?k=v, u? gives u?k=v, and u?a=1 gives u?a=1&k=v.
                    bool query_exists = url.Contains("?") && !url.EndsWith("?");
                    return url.TrimEnd('?') + (query_exists ? "&" : "?") + query_key + "=" + query_value;
                }
                return url;
            }
        }


        /// <summary>
        /// Converts between host and network byte order, network order being big-endian, so both
        /// directions reverse the bytes on little-endian hosts and leave them as they are on
        /// big-endian ones.
        /// </summary>
        public static class ByteEncoding
        {
            public static byte[] ntoh(byte[] b)
            {
                // result is the same array as b, so the caller's array is reversed in place and
                // then returned.
                byte[] result = b;
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(result);
                return result;
            }

            public static byte[] hton(byte[] b)
            {
                byte[] result = b;
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(result);
                return result;
            }

            public static byte[] i16tob(short i16)
            {
                // GetBytes uses host order; pair it with hton for network order. Example: 1 on a
                // little-endian host gives {1, 0}, and hton turns that into {0, 1}.
                return BitConverter.GetBytes(i16);
            }

            public static short btoi16(byte[] b)
            {
                // Reads the first 2 bytes in host order and ignores any beyond; a shorter array
                // throws.
                return BitConverter.ToInt16(b, 0);
            }

            public static byte[] i32tob(int i32)
            {
                return BitConverter.GetBytes(i32);
            }

            public static int btoi32(byte[] b)
            {
                // Reads the first 4 bytes the same way; fewer than 4 throws.
                return BitConverter.ToInt32(b, 0);
            }
        }
    }
}
