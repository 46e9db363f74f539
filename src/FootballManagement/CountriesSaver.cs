/*
 * Loads the country catalogue from a bundled JSON text resource into the inherited item list and
 * hands it out as CountryData objects. Load parses every entry into a CountryDataInfo first, and
 * only then clears and refills ItemList, so an exception while parsing leaves the earlier list in
 * place. Optional keys fall back to defaults that are set before each entry is parsed.
 */
using System.IO;
using System.Collections.Generic;

namespace FootballManagement
{
	public class CountriesSaver : AutomergeListSaver
	{
		private bool haveSaveGame = false;
		
		public CountriesSaver()
		{
			this.SaveDirectory = "Conf/Management";
			this.SaveFile = "countries";
			this.ItemName = "countries";
		}
		
		public bool HaveSaveGame
		{
			get
			{
				return this.haveSaveGame;
			}
		}
		
		/// <summary>
		/// The cast throws if the entry is not a CountryData, and an index outside ItemList throws
		/// as well.
		/// </summary>
		public CountryData GetItem(int index)
		{
			return (CountryData)this.ItemList[index];
		}
		
		/// <summary>
		/// Copies the items into a new typed list; because of the as cast, an entry of another type
		/// comes out as null instead of throwing.
		/// </summary>
		public List<CountryData> GetItems()
		{
			List<CountryData> items = new List<CountryData> ();
			
			for (int i = 0; i < this.ItemList.Count; ++i) {
				items.Add (this.ItemList[i] as CountryData);
			}
			
			return items;
		}
		
		public override void SaveElement(ref Dictionary<string, object> itemToSave, int index)
		{
			UnityEngine.Debug.Log ("CountriesSaver.Save");
		}
		
		public override void Load ()
		{
			string filePath = this.SaveDirectory + Path.AltDirectorySeparatorChar + this.SaveFile;
			
			// Resources.Load takes the path without an extension, here Conf/Management/countries.
			// A missing asset yields null, and reading its text then throws.
			UnityEngine.TextAsset resource = (UnityEngine.TextAsset)UnityEngine.Resources.Load(filePath);
			string fileContent = resource.text;
			UnityEngine.Resources.UnloadAsset (resource);
			resource = null;			
			
			List<CountryData.CountryDataInfo> dataList = new List<CountryData.CountryDataInfo> ();
			Dictionary<string, object> dict = MiniJSON.Json.Deserialize (fileContent) as Dictionary<string, object>;
			fileContent = null;
			List<object> countriesList = (List<object>)dict["countries"];
			
			for (int i=0; i < countriesList.Count; i++)
			{
				Dictionary<string, object> gameDict = countriesList[i] as Dictionary<string, object>;
				
				CountryData.CountryDataInfo data = new CountryData.CountryDataInfo ();
				// These defaults come first, so an entry without iffhs or zone keeps 1 and None.
				data.iffhs = 1;
				data.zone = CountryZone.None;
				
				data.id = gameDict["id"].ToString();
				data.name = gameDict["name"].ToString();
				// Enum.Parse needs an exact member name and throws on unknown text, so one bad
				// entry stops the whole load.
				data.confederation = (FootballConfederation)System.Enum.Parse(typeof(FootballConfederation), gameDict["confederation"].ToString ());
				
				if (gameDict.ContainsKey ("zone")) {
					data.zone = (CountryZone)System.Enum.Parse(typeof(CountryZone), gameDict["zone"].ToString ());
				}
								
				if (gameDict.ContainsKey ("confederationRanking")) {
					data.confederationRanking = float.Parse (gameDict["confederationRanking"].ToString());
				}
				
				if (gameDict.ContainsKey ("tormetroWorldRanking")) {
					data.tormetroWorldRanking = float.Parse (gameDict["tormetroWorldRanking"].ToString());
				}
				
				if (gameDict.ContainsKey ("iffhs")) {
					data.iffhs = int.Parse (gameDict["iffhs"].ToString());
				}
				
				
				// Scope
				data.confederationsScope = new List<FootballConfederation> ();
				if (gameDict.ContainsKey ("confederationsScope")) {
					List<object> confederationsList = (List<object>)gameDict["confederationsScope"];
					
					for (int j = 0; j < confederationsList.Count; j++) {
						FootballConfederation confederation = (FootballConfederation)System.Enum.Parse(typeof(FootballConfederation), confederationsList[j].ToString ());
					
						data.confederationsScope.Add (confederation);
					}	
				}
				else {
					// Without a confederationsScope list, a country's scope is just its own
					// confederation.
					data.confederationsScope.Add (data.confederation);
				}
 
				dataList.Add (data);
			}
			
			
			// Clearing only after every entry has parsed keeps the old list if parsing above
			// failed.
			this.ItemList.Clear ();
			
			for (int i=0; i < dataList.Count; i++)
			{
				CountryData item = new CountryData(dataList[i]);
				
				this.ItemList.Add (item);
			}
		}
	}
}
