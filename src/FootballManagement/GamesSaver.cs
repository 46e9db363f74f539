/*
 * Keeps the list of save games as a JSON file under the current save slot, passing its characters
 * through FilesUtility.XOR, and rebuilds GameData items from it. SaveElement writes the calendar
 * week, the per-year competition versions and the database version as strings. Load reads each
 * value back with int.Parse on its text, so both string and numeric JSON values load. Load clears
 * ItemList before reading, so a missing or invalid file leaves it empty. Delete removes the same
 * slot file.
 */
using System.IO;
using System.Collections.Generic;

namespace FootballManagement
{
	public class GamesSaver : AutomergeListSaver
	{
		private bool haveSaveGame = false;
		
		public GamesSaver()
		{
			this.SaveDirectory = "Conf/Management";
			this.SaveFile = "games";
			this.ItemName = "games";
		}
		
		public bool HaveSaveGame
		{
			get
			{
				return this.haveSaveGame;
			}
		}
		
		/// <summary>
		/// Throws on an entry of the wrong type or an index outside ItemList.
		/// </summary>
		public GameData GetItem(int index)
		{
			return (GameData)this.ItemList[index];
		}
		
		public List<GameData> GetItems()
		{
			List<GameData> items = new List<GameData> ();
			
			for (int i = 0; i < this.ItemList.Count; ++i) {
				items.Add (this.ItemList[i] as GameData);
			}
			
			return items;
		}
		
		/// <summary>
		/// Adds keys to the dictionary the caller passes in, and Add throws if one of them is
		/// already there. Example: year 3, week 7 is stored as {"year":"3","week":"7"}, and
		/// versions [1,2] as ["1","2"].
		/// </summary>
		public override void SaveElement(ref Dictionary<string, object> itemToSave, int index)
		{
			GameData item = (GameData)this.ItemList[index];
			
			Dictionary<string, object> actualCalendarTime = new Dictionary<string, object>();
			actualCalendarTime.Add ("year", item.CurrentCalendarTime.year.ToString ());
			actualCalendarTime.Add ("week", item.CurrentCalendarTime.week.ToString ());
						
			itemToSave.Add ("actualCalendarTime", actualCalendarTime);
			
			List<string> competitionsVersionsInYears = new List<string> ();
			List<int> competitionsVersionsInYearsItem = item.CompetitionsVersionsInYears;
			for (int i=0; i < competitionsVersionsInYearsItem.Count; i++) {
				competitionsVersionsInYears.Add (competitionsVersionsInYearsItem[i].ToString ());
			}
			
			itemToSave.Add ("competitionsVersionsInYears", competitionsVersionsInYears);
			
			itemToSave.Add ("dbVersion", item.DbVersion.ToString ());
		}
		
		public override void Load ()
		{
			// The path depends on the slot SaveManager reports at call time, so Load and Delete
			// act on whichever slot is current when they run.
			string filePath = SaveManager.CurrentSaveSubSlotPath() + Path.AltDirectorySeparatorChar + this.SaveFile;
						
			char[] fileContentChar = FilesUtility.ReadFromDataPathToChar (filePath + ".txt");
			this.haveSaveGame = false;
			this.ItemList.Clear ();
			
			if (fileContentChar != null) {				
				// The raw characters go through FilesUtility.XOR before they are handled as JSON
				// text.
				fileContentChar = FilesUtility.XOR (fileContentChar, '&');
				
				string fileContent = new string (fileContentChar);
				fileContentChar = null;
				
				// Content that fails validation is skipped, which leaves ItemList empty.
				if (FilesUtility.ValidateJson(fileContent))
				{
    				List<GameData.GameDataInfo> dataList = new List<GameData.GameDataInfo> ();
    				Dictionary<string, object> dict = MiniJSON.Json.Deserialize (fileContent) as Dictionary<string, object>;
    				// The array is read under ItemName, which is "games" here; the cast throws if
    				// that key holds something else.
    				List<object> soundsList = (List<object>)dict[this.ItemName];
    				
    				for (int i=0; i < soundsList.Count; i++)
    				{
    					Dictionary<string, object> gameDict = soundsList[i] as Dictionary<string, object>;
    					
    					GameData.GameDataInfo data = new GameData.GameDataInfo ();
    					data.competitionsVersionsInYears = new List<int> ();
    					
    					// The entry's id becomes its save number.
    					data.saveNum = int.Parse (gameDict["id"].ToString());
    					
    					Dictionary<string, object> actualCalendarTime = (Dictionary<string, object>)gameDict["actualCalendarTime"];
    					data.currentCalendarTime = new WeekOfYear ();
    					data.currentCalendarTime.year = int.Parse (actualCalendarTime["year"].ToString ());
    					data.currentCalendarTime.week = int.Parse (actualCalendarTime["week"].ToString ());
    					
    					if (gameDict.ContainsKey ("competitionsVersionsInYears")) {
    						List<object> competitionsVersions = (List<object>)gameDict["competitionsVersionsInYears"];
    						for (int j=0; j < competitionsVersions.Count; j++) {
    							int competitionsVersion = int.Parse (competitionsVersions[j].ToString ());
    							data.competitionsVersionsInYears.Add (competitionsVersion);
    						}
    					}
    					
    					// Entries without mainPlayerLeagueId or dbVersion load with 0 and 1.
    					if (gameDict.ContainsKey ("mainPlayerLeagueId")) {
    						data.mainPlayerLeagueId = int.Parse (gameDict["mainPlayerLeagueId"].ToString());
    					}
    					else {
    						data.mainPlayerLeagueId = 0;
    					}
    					
    					if (gameDict.ContainsKey ("dbVersion")) {
    						data.dbVersion = int.Parse (gameDict["dbVersion"].ToString());
    					}
    					else {
    						data.dbVersion = 1;
    					}
    					
    					dataList.Add (data);
    				}
			
    				for (int i=0; i < dataList.Count; i++)
    				{
    					GameData item = new GameData(dataList[i]);
    					this.ItemList.Add (item);
    				}
				}
				
				fileContent = null;
			}
		}
		
		/// <summary>
		/// Existence is checked on the full persistent-data path, while the delete call takes the
		/// relative path with the .txt extension.
		/// </summary>
		public void Delete () {
			string filePath = SaveManager.CurrentSaveSubSlotPath() + Path.AltDirectorySeparatorChar + this.SaveFile;
			
			string fileDataPath = UnityEngine.Application.persistentDataPath + Path.AltDirectorySeparatorChar + filePath + ".txt";
			
			if (File.Exists (fileDataPath)) {
				FilesUtility.DeleteFileAtDataPath (filePath + ".txt");
			}
		}
	}
}
