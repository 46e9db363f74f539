/*
 * Builds the player item catalogue in three layers. A bundled JSON resource supplies every item
 * and its defaults, an optional global config file can rename items, and an optional saved file at
 * the catalogue's relative path restores each item's locked flag. Both files are read as
 * characters, passed through FilesUtility.XOR and parsed as JSON. Saved entries are matched to
 * catalogue items by id, and saved ids missing from the catalogue are ignored. ItemList is cleared
 * and refilled only after all three layers have been applied, so an exception while loading keeps
 * the previous items. SaveElement writes only the locked flag, which is what the saved file feeds
 * back.
 */
using System.IO;
using System.Collections.Generic;

namespace FootballManagement
{
	public class PlayerItemsSaver : AutomergeListSaver
	{
		/// <summary>
		/// Set to true only when Load finds the saved file.
		/// </summary>
		private bool haveSaveGame = false;
	
		public PlayerItemsSaver()
		{
			this.SaveDirectory = "Conf/Management";
			this.SaveFile = "items";
			this.ItemName = "playerItems";
		}
		
		public bool HaveSaveGame
		{
			get
			{
				return this.haveSaveGame;
			}
		}
		
		public PlayerItemData GetItem (int index)
		{
			return (PlayerItemData)this.ItemList[index];
		}
		
		/// <summary>
		/// With the as cast, any entry that is not a PlayerItemData appears as null.
		/// </summary>
		public List<PlayerItemData> GetItems ()
		{
			List<PlayerItemData> items = new List<PlayerItemData> ();
			
			for (int i = 0; i < this.ItemList.Count; ++i) {
				items.Add (this.ItemList[i] as PlayerItemData);
			}
			
			return items;
		}
		
		/// <summary>
		/// The flag is written as bool.ToString text, "True" or "False", which bool.Parse in Load
		/// reads back.
		/// </summary>
		public override void SaveElement (ref Dictionary<string, object> itemToSave, int index)
		{
			PlayerItemData item = (PlayerItemData)this.ItemList [index];
			
			// locked
			itemToSave.Add("locked", item.Locked.ToString ());
		}
		
		public override void Load ()
		{
			// Conf
			
			string filePath = this.SaveDirectory + Path.AltDirectorySeparatorChar + this.SaveFile;
			
			// Resources.Load takes Conf/Management/items without an extension; a missing asset
			// yields null, and reading its text then throws.
			UnityEngine.TextAsset resource = (UnityEngine.TextAsset)UnityEngine.Resources.Load (filePath);
			string fileContent = resource.text;
			UnityEngine.Resources.UnloadAsset (resource);
			resource = null;
			
			List<PlayerItemData.PlayerItemDataInfo> dataList = new List<PlayerItemData.PlayerItemDataInfo> ();
			Dictionary<string, object> dict = MiniJSON.Json.Deserialize (fileContent) as Dictionary<string, object>;
			// The root object must hold a playerItems array, or the cast throws.
			List<object> playerItemsList = (List<object>)dict["playerItems"];
			for (int i=0; i < playerItemsList.Count; i++)
			{
				Dictionary<string, object> itemDict = playerItemsList[i] as Dictionary<string, object>;
				
				PlayerItemData.PlayerItemDataInfo data = new PlayerItemData.PlayerItemDataInfo ();
				// These defaults are set before the per-key parsing below.
				data.priceMode = MoneyAndGoldPriceMode.BothRequired;
				data.skillsMods = new FootballSkillsData ();
				
				// id, name, type and level are required: a missing key throws
				// KeyNotFoundException, and an unknown type name makes Enum.Parse throw.
				data.id = itemDict["id"].ToString ();
				data.name = itemDict["name"].ToString ();
				data.type = (ItemType)System.Enum.Parse(typeof(ItemType), itemDict["type"].ToString ());
				data.level = int.Parse (itemDict["level"].ToString ());
				
				// Price type
				if (itemDict.ContainsKey ("priceType")) {
					data.priceType = (PlayerItemData.ItemPriceType)System.Enum.Parse (typeof(PlayerItemData.ItemPriceType), itemDict["priceType"].ToString ());
				}
				else {
					// Items without priceType are priced ProgressiveByLevel.
					data.priceType = PlayerItemData.ItemPriceType.ProgressiveByLevel;
				}
				
				if (itemDict.ContainsKey ("moneyPrice")) {
					data.moneyPrice = int.Parse(itemDict["moneyPrice"].ToString ());
				}
				else {
					data.moneyPrice = 0;
				}
				
				if (data.priceType == PlayerItemData.ItemPriceType.ByMatchMoney) {
					// For ByMatchMoney items the moneyPriceMatchSalaryPerc key is required, and
					// the lookup throws if it is absent. Other price types store 0.
					data.moneyPriceMatchSalaryPercentage = float.Parse (itemDict["moneyPriceMatchSalaryPerc"].ToString ());
				}
				else {
					data.moneyPriceMatchSalaryPercentage = 0;
				}
				
				// Gold price
				if (itemDict.ContainsKey ("goldPrice")) {
					data.goldPrice = int.Parse(itemDict["goldPrice"].ToString ());
				}
				else {
					data.goldPrice = 0;
				}
				
				// Price mode
				if (itemDict.ContainsKey ("priceMode")) {
					data.priceMode = (MoneyAndGoldPriceMode)System.Enum.Parse (typeof(MoneyAndGoldPriceMode), itemDict["priceMode"].ToString ());
				}
				else {
					data.priceMode = MoneyAndGoldPriceMode.BothRequired;
				}
				
				// Unlock level
				if (itemDict.ContainsKey ("unlockLevel")) {
					// Having an unlockLevel is what first marks an item locked; the saved file
					// read later can still change the flag.
					data.unlockLevel = int.Parse(itemDict["unlockLevel"].ToString ());
					data.locked = true;
				}
				else {
					data.unlockLevel = 0;
					data.locked = false;
				}
				
				// Unlock Money price
				if (itemDict.ContainsKey ("unlockMoneyPrice")) {
					data.unlockMoneyPrice = int.Parse(itemDict["unlockMoneyPrice"].ToString ());
				}
				else {
					data.unlockMoneyPrice = 0;
				}
				
				// Unlock Gold price
				if (itemDict.ContainsKey ("unlockGoldPrice")) {
					data.unlockGoldPrice = int.Parse(itemDict["unlockGoldPrice"].ToString ());
				}
				else {
					data.unlockGoldPrice = 0;
				}
				
				// Unlock price mode
				if (itemDict.ContainsKey ("unlockPriceMode")) {
					data.unlockPriceMode = (MoneyAndGoldPriceMode)System.Enum.Parse (typeof(MoneyAndGoldPriceMode), itemDict["unlockPriceMode"].ToString ());
				}
				else {
					data.unlockPriceMode = MoneyAndGoldPriceMode.BothRequired;
				}
				
				// Energy restore
				if (itemDict.ContainsKey ("energyRestore")) {
					data.energyRestore = int.Parse (itemDict ["energyRestore"].ToString ());
				}
				else {
					data.energyRestore = 0;
				}
				
				if (itemDict.ContainsKey ("lifestyle")) {
		            data.lifestyle = int.Parse(itemDict["lifestyle"].ToString());
				}
				else {
					data.lifestyle = 0;
				}
				
				// iconSprite
				if (itemDict.ContainsKey ("iconSprite")) {
					data.iconSprite = itemDict ["iconSprite"].ToString ();
				}
				else
				{
					// Without iconSprite, the sprite name is built from the id; for example, id
					// boots_01 gives icon_boots_01.
					data.iconSprite = "icon_" + data.id;
				}
				
				// skipTimeGoldPrice
				if (itemDict.ContainsKey ("skipTimeGoldPrice")) {
					data.skipTimeGoldPrice = int.Parse (itemDict ["skipTimeGoldPrice"].ToString ());
				}
				else {
					data.skipTimeGoldPrice = 0;
				}
				
				// Price mode
				if (itemDict.ContainsKey ("priceMode")) {
					data.priceMode = (MoneyAndGoldPriceMode)System.Enum.Parse (typeof(MoneyAndGoldPriceMode), itemDict["priceMode"].ToString ());
				}
				else {
					data.priceMode = MoneyAndGoldPriceMode.BothRequired;
				}
				
				// numUses
				if (itemDict.ContainsKey ("numUses")) {
					data.numUses = int.Parse (itemDict ["numUses"].ToString ());
				}
				else {
					data.numUses = -1;
				}
				
				// Valored props
				if (itemDict.ContainsKey ("footballSkills")) {
		            FootballSkillsData skillsValues = new FootballSkillsData();
		
		            // Each skill key is optional, and an absent skill keeps the value a new
		            // FootballSkillsData has.
		            IDictionary<string, object> valorationSkills = (IDictionary<string, object>)itemDict["footballSkills"];
					
					// Initializes
					if (valorationSkills.ContainsKey ("power")) {
						skillsValues.power = int.Parse(valorationSkills ["power"].ToString());
					}
					if (valorationSkills.ContainsKey ("control")) {
						skillsValues.control = int.Parse(valorationSkills ["control"].ToString());
					}
					if (valorationSkills.ContainsKey ("technique")) {
						skillsValues.technique = int.Parse(valorationSkills ["technique"].ToString());
					}
					if (valorationSkills.ContainsKey ("endurance")) {
						skillsValues.endurance = int.Parse(valorationSkills ["endurance"].ToString());
					}
					if (valorationSkills.ContainsKey ("vision")) {
						skillsValues.vision = int.Parse(valorationSkills ["vision"].ToString());
					}
					data.skillsMods = skillsValues;
				}
				else {
		            data.skillsMods = new FootballSkillsData ();
				}
				
				// efficacy
				if (itemDict.ContainsKey ("efficacy")) {
					data.efficacy = int.Parse(itemDict ["efficacy"].ToString());
				}
				else {
					data.efficacy = 0;
				}
				
				// Football shoes must carry style and colors, and a missing key throws; other item
				// types never read these keys.
				if (data.type == ItemType.FootballShoes) {
					data.style = (SoccerShoesStyle)System.Enum.Parse(typeof(SoccerShoesStyle), itemDict ["style"].ToString ());
				}
				
				if (data.type == ItemType.FootballShoes) {
					data.colors = new List<UnityEngine.Color> ();
					List<object> colorsList = (List<object>)itemDict ["colors"];
					for (int j=0; j < colorsList.Count; j++)
					{
		            	data.colors.Add (this.StringToColor(colorsList[j].ToString ()));
					}
				}
				
				if (itemDict.ContainsKey ("purchaseTime")) {
					data.purchaseTime = int.Parse(itemDict ["purchaseTime"].ToString());
				}
				else
				{
					data.purchaseTime = 0;
				}
				
				if (itemDict.ContainsKey ("skipTimeGoldPrice")) {
					data.skipTimeGoldPrice = int.Parse(itemDict ["skipTimeGoldPrice"].ToString());
				}
				else {
					data.skipTimeGoldPrice = 0;
				}
				
				dataList.Add (data);
			}
			
			// Config
			string savePath = GlobalConfSaveDirectory + Path.AltDirectorySeparatorChar + this.SaveFile;
			
			// The global config file is optional. For each of its entries, the first catalogue
			// item with the same id takes the saved name if the entry has one, and the search
			// stops at that match.
			char[] fileContentChar = FilesUtility.ReadFromDataPathToChar (savePath + ".txt");
			this.haveSaveGame = false;
			if (fileContentChar != null) {
				fileContentChar = FilesUtility.XOR (fileContentChar, '&');
				fileContent = new string (fileContentChar);
				fileContentChar = null;
				
				Dictionary<string, object> savedDict = MiniJSON.Json.Deserialize (fileContent) as Dictionary<string, object>;
				List<object> savedPlayerItemsList = (List<object>)savedDict["playerItems"];
				for (int i=0; i < savedPlayerItemsList.Count; i++)
				{
					Dictionary<string, object> savedItemDict = savedPlayerItemsList[i] as Dictionary<string, object>;
					
					for (int j=0; j < dataList.Count; j++)
					{
						if (dataList[j].id == savedItemDict["id"].ToString ())
						{
							if (savedItemDict.ContainsKey ("name"))
							{
								// The entry is copied out, renamed and stored back at index j, so
								// the list holds the change.
								PlayerItemData.PlayerItemDataInfo data = dataList [j];
								data.name = savedItemDict ["name"].ToString ();
								dataList [j] = data;
							}
							
							break;
						}
					}
					
				}
			}
			
			// Load
			fileContentChar = FilesUtility.ReadFromDataPathToChar (filePath + ".txt");
			// This file is read through the data-path reader at the same relative path as the
			// resource; haveSaveGame becomes true only when it exists.
			this.haveSaveGame = false;
			if (fileContentChar != null) {
				fileContentChar = FilesUtility.XOR (fileContentChar, '&');
				fileContent = new string (fileContentChar);
				fileContentChar = null;
				
				this.haveSaveGame = true;
				
				Dictionary<string, object> savedDict = MiniJSON.Json.Deserialize (fileContent) as Dictionary<string, object>;
				List<object> savedPlayerItemsList = (List<object>)savedDict["playerItems"];
				for (int i=0; i < savedPlayerItemsList.Count; i++)
				{
					Dictionary<string, object> savedItemDict = savedPlayerItemsList[i] as Dictionary<string, object>;
					
		            bool found = false;
					int itemIndex = 0;
		
					for (; itemIndex < dataList.Count; itemIndex++)
		            {
						// Only the first catalogue item with the saved id is matched; if none
						// matches, found stays false.
						if (dataList[itemIndex].id == savedItemDict["id"].ToString ())
						{
		                    found = true;
		                    break;
						}
		            }
					
					// A saved id missing from the catalogue is skipped.
					if (found == true && savedItemDict.ContainsKey ("locked"))
					{
		                // The saved locked value replaces the one derived from unlockLevel.
		                PlayerItemData.PlayerItemDataInfo data = dataList[itemIndex];
		                data.locked = bool.Parse(savedItemDict ["locked"].ToString ());
		                dataList[itemIndex] = data;
					}
				}
			}
			
			fileContent = null;
			
			this.ItemList.Clear ();
			
			for (int i=0; i < dataList.Count; i++)
			{
				// Each info becomes one PlayerItemData, kept in the resource's order.
				PlayerItemData item = new PlayerItemData(dataList[i]);
				
				this.ItemList.Add (item);
			}
		}
		
		/// <summary>
		/// Parses "R,G,B" text with channels from 0 to 255 into a Unity color. For example,
		/// "255,128,0" gives about (1, 0.502, 0), with alpha 1 from the three-argument constructor.
		/// Fewer than three parts throw, and any extra parts are ignored.
		/// </summary>
		private UnityEngine.Color StringToColor (string colorString) {
			string[] splits = colorString.Split (',');
			return new UnityEngine.Color (float.Parse (splits[0]) / 255, float.Parse (splits[1]) / 255, float.Parse (splits[2]) / 255);
		}
	}
}
