using System.Collections.Generic;
using System.IO;

namespace FootballManagement
{
	/// <summary>
	/// Keeps a list of records and saves them as one JSON file in the current save sub-slot:
	/// { ItemName: [ { "id": ..., fields from SaveElement }, ... ] }, XOR'd with '&amp;'. The file
	/// is written only when the list changed or a record is dirty. Subclasses parse the file back
	/// in Load.
	/// </summary>
	public class AutomergeListSaver : LoaderAndSaver
	{
		private const char XORValue = '&';

		private bool dirty = false;
		private List<IItemHash> itemList = new List<IItemHash>();

		public string GlobalConfSaveDirectory { get; set; }
		public string SaveDirectory { get; set; }
		public string SaveFile { get; set; }
		public string ItemName { get; set; }

		public List<IItemHash> ItemList
		{
			get { return itemList; }
		}

		public AutomergeListSaver()
		{
			GlobalConfSaveDirectory = "GlobalConf/Management";
			SaveDirectory = "Conf/Management";
			SaveFile = GetType().Name;
			ItemName = GetType().Name;
		}

		public bool IsDirty()
		{
			if (dirty)
				return true;
			for (int i = 0; i < itemList.Count; i++)
			{
				if (itemList[i].Dirty)
					return true;
			}
			return false;
		}

		/// <summary>
		/// A record whose hash is already in the list is not added twice.
		/// </summary>
		public void Add(IItemHash item)
		{
			for (int i = 0; i < itemList.Count; i++)
			{
				if (itemList[i].HashCode == item.HashCode)
					return;
			}
			itemList.Add(item);
			dirty = true;
		}

		public void Remove(IItemHash item)
		{
			if (itemList.Remove(item))
				dirty = true;
		}

		/// <summary>
		/// Adds the record's own fields to its entry; the "id" key is already there.
		/// </summary>
		public virtual void SaveElement(ref Dictionary<string, object> itemToSave, int index)
		{
		}

		public virtual void Load()
		{
		}

		public void DoLoad()
		{
			Load();
			dirty = false;
		}

		public void DoSave(string basePath)
		{
			if (!IsDirty())
				return;

			List<object> items = new List<object>();
			for (int i = 0; i < itemList.Count; i++)
			{
				Dictionary<string, object> itemToSave = new Dictionary<string, object>();
				itemToSave.Add("id", itemList[i].ID);
				SaveElement(ref itemToSave, i);
				items.Add(itemToSave);
			}

			Dictionary<string, object> json = new Dictionary<string, object>();
			json.Add(ItemName, items);

			string directory = basePath + Path.AltDirectorySeparatorChar + SaveManager.CurrentSaveSubSlotPath();
			if (!FilesUtility.ExistDirectoryAtDataPath(directory))
			{
				FilesUtility.MakeDirectoryAtDataPath(directory);
			}
			string filePath = directory + Path.AltDirectorySeparatorChar + SaveFile + ".txt";
			MiniJSON.Json.SerializeSave(json, FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + filePath, XORValue);

			dirty = false;
			for (int i = 0; i < itemList.Count; i++)
			{
				itemList[i].Clean();
			}
		}
	}
}
