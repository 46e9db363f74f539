/*
 * Moves player and team name data between a bundled JSON text resource and files under the data
 * path. Both methods parse the resource into its "players" and "teams" lists. They keep only
 * entries whose ids resolve to a player or team through the data manager, looked up by the
 * GetHashCode value of the id strings. ExportFile writes ExportData/exportdata.fbd when the
 * players save file can be read, and ImportFromFile writes the players and teams save files. Every
 * written file is JSON text with each character XORed with XORValue, so reading it back means
 * XORing again with the same value.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using System.Security.Cryptography;
using FootballManagement;
using System.Reflection.Emit;

namespace FootballManagement
{
	public static class GlobalDataIO
	{
		/// <summary>
		/// XOR with the same character twice restores the original: 'a' (0x61) XOR '&amp;' (0x26)
		/// is 'G' (0x47), and 'G' XOR '&amp;' is 'a' again.
		/// </summary>
		public const char XORValue = '&';
		static Dictionary <string, int> gv;
		
		public static void ExportFile()
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance ();

			string url = "EmulateOpenFile/footballDataByTeldatia"; 

			// The cast and t.text require the resource to load as a TextAsset. Its root must be an
			// object holding "players" and "teams" arrays, or the casts below fail.
			TextAsset t = (TextAsset)Resources.Load (url);
			string source = t.text;
			Dictionary <string, object> dictionary = Json.Deserialize(source) as Dictionary<string, object>;

			List <object> listPlayer = (List <object>) dictionary ["players"];
			List <Dictionary <string, string>> finalListPlayer = new List <Dictionary <string, string>> ();

			for (int i = 0; i < listPlayer.Count; i++)
			{
				Dictionary <string, object> playerDict = listPlayer[i] as Dictionary <string , object>;
				Dictionary <string, string> finalPlayerDict = new Dictionary <string, string> ();
				
				if (playerDict.ContainsKey ("id"))
				{
					finalPlayerDict["id"] = playerDict["id"].ToString();
				}
				
				if (playerDict.ContainsKey ("name"))
				{
					finalPlayerDict["name"] = playerDict["name"].ToString();
				}
				
				if (playerDict.ContainsKey ("surname"))
				{
					finalPlayerDict["surname"] = playerDict["surname"].ToString();
				}

				// A player entry is kept only if it has an id and GetPlayerById finds the hash of
				// that id string.
				if (finalPlayerDict.ContainsKey("id") && manager.GetPlayerById(finalPlayerDict["id"].GetHashCode()) != null)
				{
					finalListPlayer.Add(finalPlayerDict);
				}
			}
			
			List <object> listTeam = (List <object>) dictionary ["teams"];
			List <Dictionary <string, string>> finalListTeam = new List <Dictionary <string, string>> ();
			
			for (int i = 0; i < listTeam.Count; i++)
			{
				Dictionary <string, object> teamDict = listTeam[i] as Dictionary <string , object>;
				Dictionary <string, string> finalTeamDict = new Dictionary <string, string> ();

				if (teamDict.ContainsKey ("id"))
				{
					finalTeamDict["id"] = teamDict["id"].ToString();
				}
				
				if (teamDict.ContainsKey ("countryId"))
				{
					finalTeamDict["countryId"] = teamDict["countryId"].ToString();
				}
				
				if (teamDict.ContainsKey ("name"))
				{
					finalTeamDict["name"] = teamDict["name"].ToString();
				}

				// An entry with an id also needs a countryId, because that hash is read without a
				// check. TeamNotFoundReaction.LoadTeamsAsset is passed for teams not found.
				if (finalTeamDict.ContainsKey("id") && manager.GetTeamById(new TeamId(finalTeamDict["id"].GetHashCode(),finalTeamDict["countryId"].GetHashCode()),TeamNotFoundReaction.LoadTeamsAsset) != null)
				{
					finalListTeam.Add(finalTeamDict);
				}
			}

			// Export stops here when the players saver's global conf directory does not exist.
			if (!FilesUtility.ExistDirectoryAtDataPath(manager.playersSaver.GlobalConfSaveDirectory)) {
				return;
			}

			Dictionary<string, object> finalDictionary = new Dictionary<string, object>();
			bool exportPlayers = false;
			bool exportTeams = false;
			string folerFileName = manager.playersSaver.GlobalConfSaveDirectory + Path.AltDirectorySeparatorChar + manager.playersSaver.SaveFile;
			// The players saver's .txt save file is read from the data path. A null result leaves
			// the players list out of the export.
			char[] savePlayerCode = FilesUtility.ReadFromDataPathToChar (folerFileName + ".txt");
			
			if(savePlayerCode != null)
			{
				exportPlayers = true;
				// The list added here is the one parsed from the resource.
				List <object> finalListPlayerWithId = (List <object>) dictionary ["players"];
				finalDictionary.Add("players", finalListPlayerWithId);
			}

			char[] saveTeamCode = FilesUtility.ReadFromDataPathToChar (folerFileName + ".txt");
			
			if(saveTeamCode != null)
			{
				exportTeams = true;
				List <object> finalListTeamWithId = (List <object>) dictionary ["teams"];
				finalDictionary.Add("teams", finalListTeamWithId);
			}

			// Nothing is written when neither list was added.
			if (exportPlayers || exportTeams)
			{
				string exportFileDirectory = "ExportData";
				string exportFile = "exportdata";
				string exportFileFullPath = exportFileDirectory + Path.AltDirectorySeparatorChar + exportFile;
				
				string exportCode = Json.Serialize(finalDictionary);
				// The serialized JSON is XORed character by character with XORValue before
				// writing.
				char [] exportState = FilesUtility.XOR (exportCode.ToCharArray (), XORValue);
				exportCode = new string (exportState);
				
				if (!FilesUtility.ExistDirectoryAtDataPath(exportFileDirectory))
				{
					FilesUtility.MakeDirectoryAtDataPath(exportFileDirectory);
				}
				
				// FileMode.Create replaces any existing export file.
				FilesUtility.WriteToDataPath(exportFileFullPath + ".fbd", exportCode, FileMode.Create);
			}
		}
		
		/// <summary>
		/// Parses the same resource and filters players and teams as ExportFile does. It then
		/// writes a save file for each kind that had at least one matching entry.
		/// </summary>
		public static void ImportFromFile()
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance ();

			string url = "EmulateOpenFile/footballDataByTeldatia"; 
			
			TextAsset t = (TextAsset)Resources.Load (url);
			string source = t.text;
			Dictionary <string, object> dictionary = Json.Deserialize(source) as Dictionary<string, object>;
			List <Dictionary <string, string>> finalListPlayer = new List <Dictionary <string, string>> ();
			List <Dictionary <string, string>> finalListTeam = new List <Dictionary <string, string>> ();

			List <object> listPlayer = (List <object>) dictionary ["players"];
			
			for (int i = 0; i < listPlayer.Count; i++)
			{
				Dictionary <string, object> playerDict = listPlayer[i] as Dictionary <string , object>;
				Dictionary <string, string> finalPlayerDict = new Dictionary <string, string> ();
				
				// Only the id, name and surname keys are copied; any other keys are ignored.
				foreach(KeyValuePair <string, object> values in playerDict)
				{
					switch (values.Key)
					{
					case "id":
						finalPlayerDict["id"] = values.Value.ToString();
						break;
					case "name":
						finalPlayerDict["name"] = values.Value.ToString();
						break;
					case "surname":
						finalPlayerDict["surname"] = values.Value.ToString();
						break;						
					}
				}
				
				if (finalPlayerDict.ContainsKey("id") && manager.GetPlayerById(finalPlayerDict["id"].GetHashCode()) != null)
				{
					finalListPlayer.Add(finalPlayerDict);
				}
			}
			
			List <object> listTeam = (List <object>) dictionary ["teams"];
			
			for (int i = 0; i < listTeam.Count; i++)
			{
				Dictionary <string, object> teamDict = listTeam[i] as Dictionary <string , object>;
				Dictionary <string, string> finalTeamDict = new Dictionary <string, string> ();
				
				if (teamDict.ContainsKey ("id"))
				{
					finalTeamDict["id"] = teamDict["id"].ToString();
				}
				
				if (teamDict.ContainsKey ("countryId"))
				{
					finalTeamDict["countryId"] = teamDict["countryId"].ToString();
				}
				
				if (teamDict.ContainsKey ("name"))
				{
					finalTeamDict["name"] = teamDict["name"].ToString();
				}

				if (finalTeamDict.ContainsKey("id") && manager.GetTeamById(new TeamId(finalTeamDict["id"].GetHashCode(),finalTeamDict["countryId"].GetHashCode()),TeamNotFoundReaction.LoadTeamsAsset) != null)
				{
					finalListTeam.Add(finalTeamDict);
				}
			}

			// Once at least one player id matched, the players file receives the whole parsed
			// players list.
			if(finalListPlayer.Count > 0)
			{
				string folderFileName = manager.playersSaver.GlobalConfSaveDirectory + Path.AltDirectorySeparatorChar + manager.playersSaver.SaveFile;
				Dictionary<string, object> finalDictionary = new Dictionary<string, object>();
				finalDictionary.Add("players", listPlayer);
				string code = Json.Serialize(finalDictionary);
				char [] codeC = FilesUtility.XOR (code.ToCharArray (), XORValue);
				code = new string (codeC);
				
				// Creates the players saver's directory if it is missing, then overwrites its .txt
				// save file.
				if (!FilesUtility.ExistDirectoryAtDataPath(manager.playersSaver.GlobalConfSaveDirectory))
				{
					FilesUtility.MakeDirectoryAtDataPath(manager.playersSaver.GlobalConfSaveDirectory);
				}
				
				FilesUtility.WriteToDataPath(folderFileName + ".txt", code, FileMode.Create);
			}

			// The teams file holds only the filtered team entries, each with id, countryId and
			// name where present.
			if(finalListTeam.Count > 0)
			{
				string folderFileName = manager.teamsSaver.GlobalConfSaveDirectory + Path.AltDirectorySeparatorChar + manager.teamsSaver.SaveFile;
				Dictionary<string, object> finalDictionary = new Dictionary<string, object>();
				finalDictionary.Add("teams", finalListTeam);
				string code = Json.Serialize(finalDictionary);
				char [] codeC = FilesUtility.XOR (code.ToCharArray (), XORValue);
				code = new string (codeC);
				
				if (!FilesUtility.ExistDirectoryAtDataPath(manager.teamsSaver.GlobalConfSaveDirectory))
				{
					FilesUtility.MakeDirectoryAtDataPath(manager.teamsSaver.GlobalConfSaveDirectory);
				}
				
				FilesUtility.WriteToDataPath(folderFileName + ".txt", code, FileMode.Create);
			}
		}
	}
}
