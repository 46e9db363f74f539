// Stand-in for the game's multiplayer server: the in-memory players, profiles, matches and turns,
// and the answers to the requests that src/Multiplayer builds (Utils.UrlEncoding, the commands'
// encoders). Every answer is the game's envelope: {"rows": [...], "count": n, "error_code": 200,
// "error_message": ""}, or no rows and an error_message when the request cannot be served.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace MultiplayerServer
{
	public class GameState
	{
		public class PlayerRecord
		{
			public string Id, FacebookId, FacebookName, FacebookPicUrl, Created, Updated;
		}

		public class ProfileRecord
		{
			public string Id, PlayerId, Status = "ACTIVE", Created, Updated;
			public int Level;
			public JsonNode Data;
		}

		public class SlotRecord
		{
			public string ProfileId, Status = "ACTIVE", Created, Updated;
			public JsonNode Data;
		}

		public class TurnRecord
		{
			public string Id, Status = "ACTIVE", Created, Updated;
			public List<SlotRecord> Slots = new List<SlotRecord>();
		}

		public class MatchRecord
		{
			public string Id, OwnerProfileId, Status = "ACTIVE", Created, Updated;
			public int Type;
			public JsonNode Data;
			public List<string> ProfileIds = new List<string>();
			public List<PlayerRecord> Invites = new List<PlayerRecord>();
			public List<TurnRecord> Turns = new List<TurnRecord>();
		}

		private readonly object sync = new object();
		private int nextId = 1;
		private readonly Random random = new Random();

		public readonly List<PlayerRecord> Players = new List<PlayerRecord>();
		public readonly List<ProfileRecord> Profiles = new List<ProfileRecord>();
		public readonly List<MatchRecord> Matches = new List<MatchRecord>();

		/// <summary>Answers one request; path is the URL path, e.g. /api/match/m3/turn/t4.</summary>
		public string Handle(string method, string path, Dictionary<string, string> query, string body)
		{
			lock (sync)
			{
				JsonObject request = null;
				if (!string.IsNullOrWhiteSpace(body))
					request = JsonNode.Parse(body) as JsonObject;
				if (request == null)
					request = new JsonObject();

				List<string> p = path.Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();
				if (p.Count > 0 && p[0] == "api")
					p.RemoveAt(0);

				try
				{
					return Route(p, query, request).ToJsonString();
				}
				catch (KeyNotFoundException e)
				{
					return Error(404, e.Message).ToJsonString();
				}
			}
		}

		private JsonObject Route(List<string> p, Dictionary<string, string> q, JsonObject body)
		{
			string first = p.Count > 0 ? p[0] : string.Empty;

			if (first == "auth")
				return Rows(PlayerJson(Authenticate(body["player"] as JsonObject)));

			if (first == "player" && p.Count >= 3)
			{
				PlayerRecord player = FindPlayer(p[1]);
				if (p[2] == "profiles")
					return Rows(Profiles.Where(x => x.PlayerId == player.Id).Select(ProfileJson).ToArray());
				if (p[2] == "profile" && p.Count == 3)
					return Rows(ProfileJson(SyncProfile(player, null, body)));
				if (p[2] == "profile" && p.Count == 4)
				{
					ProfileRecord profile = FindProfile(p[3]);
					if (body.Count > 0)
						SyncProfile(player, profile, body);
					return Rows(ProfileJson(profile));
				}
			}

			if (first == "profiles")
			{
				IEnumerable<ProfileRecord> found = Profiles;
				found = found.Where(x => !q.ContainsKey("player_id") || x.PlayerId == q["player_id"]);
				found = found.Where(x => !q.ContainsKey("profile_id") || x.Id == q["profile_id"]);
				found = found.Where(x => !q.ContainsKey("facebook_id") || FindPlayer(x.PlayerId).FacebookId == q["facebook_id"]);
				found = found.Where(x => !q.ContainsKey("level") || x.Level.ToString() == q["level"]);
				return Rows(found.Select(ProfileJson).ToArray());
			}

			// Random opponents: every other profile (of the given level, if any), in random order.
			if (first == "zenmelor" && p.Count > 1 && p[1] == "profiles")
			{
				IEnumerable<ProfileRecord> found = Profiles;
				found = found.Where(x => !q.ContainsKey("profile_id") || x.Id != q["profile_id"]);
				found = found.Where(x => !q.ContainsKey("level") || x.Level.ToString() == q["level"]);
				return Rows(found.OrderBy(x => random.Next()).Select(ProfileJson).ToArray());
			}

			if (first == "matches")
			{
				IEnumerable<MatchRecord> found = Matches;
				found = found.Where(x => !q.ContainsKey("id") || x.Id == q["id"]);
				found = found.Where(x => !q.ContainsKey("profile_id") || x.ProfileIds.Contains(q["profile_id"]));
				found = found.Where(x => !q.ContainsKey("type") || x.Type.ToString() == q["type"]);
				found = found.Where(x => !q.ContainsKey("statuses") || StatusIn(x.Status, q["statuses"]));
				return Rows(found.Select(MatchJson).ToArray());
			}

			if (first == "match")
			{
				string profileId = q.ContainsKey("profile_id") ? q["profile_id"] : null;
				if (p.Count == 1)
					return Rows(MatchJson(CreateMatch(profileId, body)));

				MatchRecord match = FindMatch(p[1]);
				string action = p.Count > 2 ? p[p.Count - 1] : string.Empty;

				if (p.Count >= 4 && p[2] == "turn")
				{
					TurnRecord turn = match.Turns.FirstOrDefault(t => t.Id == p[3]);
					if (turn == null)
						throw new KeyNotFoundException("turn not found");
					if (body["slot_data"] != null)
						UpdateSlot(match, turn, profileId, body["slot_data"]);
					if (action == "close" || q.ContainsKey("close_turn") || q.ContainsKey("close_match"))
						CloseTurn(match, turn, q.ContainsKey("close_match"));
				}
				else if (action == "join")
					Join(match, FindProfile(profileId));
				else if (action == "resign")
					SetSlotStatus(match, profileId, "RESIGNED", "RESIGNED");
				else if (action == "expire")
					SetSlotStatus(match, profileId, "EXPIRED", "EXPIRED");
				else if (action == "close")
					SetSlotStatus(match, null, null, "CLOSED");

				return Rows(MatchJson(match));
			}

			return Error(404, "unknown request /" + string.Join("/", p));
		}

		#region Operations

		private PlayerRecord Authenticate(JsonObject player)
		{
			string facebookId = Text(player, "facebook_id");
			if (string.IsNullOrEmpty(facebookId))
				throw new KeyNotFoundException("no facebook_id to authenticate");

			PlayerRecord record = Players.FirstOrDefault(x => x.FacebookId == facebookId);
			if (record == null)
			{
				record = new PlayerRecord { Id = NewId("player"), FacebookId = facebookId, Created = Now() };
				Players.Add(record);
			}
			record.FacebookName = Text(player, "facebook_name");
			record.FacebookPicUrl = Text(player, "facebook_pic_url");
			record.Updated = Now();
			return record;
		}

		private ProfileRecord SyncProfile(PlayerRecord player, ProfileRecord profile, JsonObject body)
		{
			if (profile == null)
			{
				profile = new ProfileRecord { Id = NewId("profile"), PlayerId = player.Id, Created = Now() };
				Profiles.Add(profile);
			}
			if (body["profile_data"] != null)
				profile.Data = body["profile_data"].DeepClone();
			if (body["level"] != null)
				profile.Level = (int)body["level"];
			if (body["status"] != null)
				profile.Status = Text(body, "status");
			profile.Updated = Now();
			return profile;
		}

		/// <summary>
		/// The match starts ACTIVE with the owner and the listed profiles joined, the invited
		/// players waiting, and a first turn where each joined profile has an ACTIVE slot.
		/// </summary>
		private MatchRecord CreateMatch(string ownerProfileId, JsonObject body)
		{
			MatchRecord match = new MatchRecord { Id = NewId("match"), OwnerProfileId = ownerProfileId ?? string.Empty, Created = Now(), Updated = Now() };
			match.Type = body["type"] != null ? (int)body["type"] : 0;
			match.Data = body["match_data"] != null ? body["match_data"].DeepClone() : null;

			if (!string.IsNullOrEmpty(ownerProfileId))
				match.ProfileIds.Add(FindProfile(ownerProfileId).Id);
			JsonArray joins = body["profiles_list"] as JsonArray;
			if (joins != null)
			{
				foreach (JsonNode join in joins)
				{
					string id = Text(join as JsonObject, "profile_id");
					if (Profiles.Any(x => x.Id == id) && !match.ProfileIds.Contains(id))
						match.ProfileIds.Add(id);
				}
			}
			JsonArray invites = body["invite_list"] as JsonArray;
			if (invites != null)
			{
				foreach (JsonNode invite in invites)
				{
					JsonObject o = invite as JsonObject;
					match.Invites.Add(new PlayerRecord { Id = NewId("invite"), FacebookId = Text(o, "facebook_id"), FacebookName = Text(o, "facebook_name"), FacebookPicUrl = Text(o, "facebook_pic_url"), Created = Now(), Updated = Now() });
				}
			}

			OpenTurn(match);
			Matches.Add(match);
			return match;
		}

		private void Join(MatchRecord match, ProfileRecord profile)
		{
			if (!match.ProfileIds.Contains(profile.Id))
			{
				match.ProfileIds.Add(profile.Id);
				PlayerRecord player = FindPlayer(profile.PlayerId);
				match.Invites.RemoveAll(x => x.FacebookId == player.FacebookId);
				TurnRecord turn = match.Turns.Last();
				turn.Slots.Add(new SlotRecord { ProfileId = profile.Id, Created = Now(), Updated = Now() });
			}
			match.Updated = Now();
		}

		/// <summary>The profile has played its slot of the turn: the data is kept, the slot is UPDATED.</summary>
		private void UpdateSlot(MatchRecord match, TurnRecord turn, string profileId, JsonNode slotData)
		{
			SlotRecord slot = turn.Slots.FirstOrDefault(s => s.ProfileId == profileId);
			if (slot == null)
				throw new KeyNotFoundException("no slot for profile " + profileId);
			slot.Data = slotData.DeepClone();
			slot.Status = "UPDATED";
			slot.Updated = turn.Updated = match.Updated = Now();
		}

		/// <summary>Closes the turn and opens the next one, or closes the whole match.</summary>
		private void CloseTurn(MatchRecord match, TurnRecord turn, bool closeMatch)
		{
			turn.Status = "CLOSED";
			turn.Updated = match.Updated = Now();
			if (closeMatch)
				match.Status = "CLOSED";
			else if (turn == match.Turns.Last())
				OpenTurn(match);
		}

		private void OpenTurn(MatchRecord match)
		{
			TurnRecord turn = new TurnRecord { Id = NewId("turn"), Created = Now(), Updated = Now() };
			foreach (string profileId in match.ProfileIds)
			{
				SlotRecord previous = match.Turns.Count > 0 ? match.Turns.Last().Slots.FirstOrDefault(s => s.ProfileId == profileId) : null;
				string status = previous != null && previous.Status == "RESIGNED" ? "RESIGNED" : "ACTIVE";
				turn.Slots.Add(new SlotRecord { ProfileId = profileId, Status = status, Created = Now(), Updated = Now() });
			}
			match.Turns.Add(turn);
		}

		/// <summary>Sets the profile's slot in the current turn (if any profile) and the match status.</summary>
		private void SetSlotStatus(MatchRecord match, string profileId, string slotStatus, string matchStatus)
		{
			if (profileId != null && slotStatus != null && match.Turns.Count > 0)
			{
				SlotRecord slot = match.Turns.Last().Slots.FirstOrDefault(s => s.ProfileId == profileId);
				if (slot != null)
					slot.Status = slotStatus;
			}
			match.Status = matchStatus;
			match.Updated = Now();
		}

		#endregion

		#region Lookups and JSON

		private PlayerRecord FindPlayer(string id)
		{
			PlayerRecord found = Players.FirstOrDefault(x => x.Id == id);
			if (found == null)
				throw new KeyNotFoundException("player not found");
			return found;
		}

		private ProfileRecord FindProfile(string id)
		{
			ProfileRecord found = Profiles.FirstOrDefault(x => x.Id == id);
			if (found == null)
				throw new KeyNotFoundException("profile not found");
			return found;
		}

		private MatchRecord FindMatch(string id)
		{
			MatchRecord found = Matches.FirstOrDefault(x => x.Id == id);
			if (found == null)
				throw new KeyNotFoundException("match not found");
			return found;
		}

		/// <summary>statuses is a comma list of ServerMatchStatus numbers, e.g. "2,4".</summary>
		private static bool StatusIn(string status, string statuses)
		{
			string[] names = { "WAITING", "UPDATED", "ACTIVE", "CLOSED", "RUNNING", "RESIGNED", "EXPIRED" };
			return statuses.Split(',').Any(s => { int n; return int.TryParse(s, out n) && n >= 0 && n < names.Length && names[n] == status; });
		}

		private JsonObject PlayerJson(PlayerRecord x)
		{
			return new JsonObject { ["id"] = x.Id, ["facebook_id"] = x.FacebookId, ["facebook_name"] = x.FacebookName, ["facebook_pic_url"] = x.FacebookPicUrl, ["creation_date"] = x.Created, ["last_update"] = x.Updated };
		}

		private JsonObject ProfileJson(ProfileRecord x)
		{
			PlayerRecord player = FindPlayer(x.PlayerId);
			return new JsonObject
			{
				["id"] = x.Id, ["player_id"] = x.PlayerId, ["status"] = x.Status, ["level"] = x.Level, ["freezed"] = 0,
				["facebook_id"] = player.FacebookId, ["facebook_name"] = player.FacebookName, ["facebook_pic_url"] = player.FacebookPicUrl,
				["creation_date"] = x.Created, ["last_update"] = x.Updated,
				["profile_data"] = x.Data != null ? x.Data.DeepClone() : new JsonObject()
			};
		}

		private JsonObject MatchJson(MatchRecord x)
		{
			JsonArray turns = new JsonArray();
			foreach (TurnRecord t in x.Turns)
			{
				JsonArray slots = new JsonArray();
				foreach (SlotRecord s in t.Slots)
					slots.Add(new JsonObject { ["profile_id"] = s.ProfileId, ["status"] = s.Status, ["creation_date"] = s.Created, ["last_update"] = s.Updated, ["slot_data"] = s.Data != null ? s.Data.DeepClone() : new JsonObject() });
				turns.Add(new JsonObject { ["id"] = t.Id, ["status"] = t.Status, ["creation_date"] = t.Created, ["last_update"] = t.Updated, ["slots"] = slots });
			}
			return new JsonObject
			{
				["id"] = x.Id, ["owner_profile_id"] = x.OwnerProfileId, ["status"] = x.Status, ["type"] = x.Type,
				["creation_date"] = x.Created, ["last_update"] = x.Updated,
				["match_data"] = x.Data != null ? x.Data.DeepClone() : new JsonObject(),
				["profiles_list"] = new JsonArray(x.ProfileIds.Select(id => (JsonNode)ProfileJson(FindProfile(id))).ToArray()),
				["invite_list"] = new JsonArray(x.Invites.Select(i => (JsonNode)PlayerJson(i)).ToArray()),
				["turns"] = turns
			};
		}

		private static JsonObject Rows(params JsonObject[] rows)
		{
			return new JsonObject { ["rows"] = new JsonArray(rows.Select(r => (JsonNode)r).ToArray()), ["page"] = 0, ["rows_per_page"] = rows.Length, ["count"] = rows.Length, ["error_code"] = 200, ["error_message"] = string.Empty };
		}

		private static JsonObject Error(int code, string message)
		{
			return new JsonObject { ["error_code"] = code, ["error_message"] = message };
		}

		private static string Text(JsonObject o, string key)
		{
			return o != null && o[key] != null ? o[key].ToString() : string.Empty;
		}

		private string NewId(string kind)
		{
			return kind + (nextId++);
		}

		private static string Now()
		{
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		#endregion
	}
}
