using System;
using System.IO;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Schema
{
	/**
	 * This class is used to handle the Tagbag json file
	 */
	public class TagBag : MonoBehaviour {
		
		public const string defaultName = "TagBag";
		protected const string folder = "TagBag";
		public string bagName = "TagBag";

		public TagBag parentBag = null;
		protected string parentBagObjectName;
		
		public List<TagDefinitions> tags = new List<TagDefinitions>();
		
		/**
		 * Search and create the full name path of that particular TagsBag (parents name comprehended)
		 */
		protected string GetFullNamePath(TagBag tagsBagScript)
		{
			string fullPath = string.Empty;
			// if the param is valid
			if(tagsBagScript != null)
			{
				// The path is collected leaf first and reversed below; for Root > Pool > Bag the
				// result is "/Root/Pool/Bag", with a leading slash.
				List<string> names = new List<string>();
				names.Add(tagsBagScript.gameObject.name);
				
				// searching the root: at the end we will get a list with the name in wrong order: (children->parent->....->root) instead of (root->...->parent->children)
				Transform current = tagsBagScript.gameObject.transform;
				while(current.parent != null)
				{
					names.Add(current.parent.gameObject.name);
					current = current.parent;
				}
				
				// I inverted the elements in order to have the correct path
				for(int i = (names.Count - 1); i >= 0; i--)
				{
					fullPath += "/" + names[i];
				}
			}

			return fullPath;
		}
		/**
		 * Loads the json and initializes this object structure
		 */
		public void Load()
		{
			// The path is always built with a forward slash, which Resources.Load expects on every
			// platform; a missing file leaves the current tags and parent untouched.
			TextAsset loadedFile = Resources.Load("TagBag" + Path.AltDirectorySeparatorChar + bagName) as TextAsset;
			if(loadedFile != null)
			{
				Dictionary<string, object> decodedData = Json.Deserialize(loadedFile.text) as Dictionary<string, object>;
				
				// tagsbag structure
				parentBagObjectName = decodedData["parent"].ToString();
				if(!string.IsNullOrEmpty(parentBagObjectName))
				{
					// GameObject.Find accepts the slash-separated path written by Save, so a
					// parent saved as "/Root/Child" is looked up by its full hierarchy path; an
					// inactive parent is not found and parentBag keeps its old value.
					GameObject currentParent = GameObject.Find(parentBagObjectName);
					if(currentParent != null)
					{
						parentBag = currentParent.GetComponent<TagBag>();
					}
				}
				
				
				// prefabs bag
				List<object> dataList = (List<object>)decodedData["tags"];
				tags.Clear();
				tags.Capacity = dataList.Count;
				for(int i = 0; i < dataList.Count; ++i)
				{
					Dictionary<string, object> itemInfo = (Dictionary<string, object>)dataList[i];
					TagDefinitions currTag = new TagDefinitions(itemInfo["id"].ToString(), int.Parse(itemInfo["amount"].ToString()));
					currTag.AssetPath = itemInfo["asset"].ToString();
					currTag.IndexOfParentArray = int.Parse(itemInfo["indexof"].ToString());
					// Files without "prewarm" or "group" still load, defaulting to prewarm on and
					// no group.
					currTag.Prewarm = itemInfo.ContainsKey("prewarm") ? System.Boolean.Parse(itemInfo["prewarm"].ToString()) : true;
					currTag.Group = itemInfo.ContainsKey("group") ? itemInfo["group"].ToString() : string.Empty;
					tags.Add(currTag);
				}
				
				// Unloading is safe here because every value has already been copied out of the
				// text into the tag list.
				Resources.UnloadAsset(loadedFile);
			}
		}
		/**
		 * Save this tagbag structure (the parent bag and the info of its tags) inside a Json file (at resource folder path)
		 */
		public void Save()
		{
			// The ".txt" extension is appended only when writing, because Load asks Resources for
			// the name without an extension.
			string fulldir = folder + Path.AltDirectorySeparatorChar + bagName;
			Dictionary<string, object> saver = new Dictionary<string, object>();
			
			// A null parentBag is saved as an empty string, which Load reads back as no parent.
			string parentName = this.GetFullNamePath(parentBag);
			saver.Add("parent", parentName);

			List<object> tagsInfo = new List<object>();
			for(int i = 0; i < tags.Count; i++)
			{
				Dictionary<string, object> currTagInfo = new Dictionary<string, object>();
				currTagInfo.Add("id", tags[i].ID);
				currTagInfo.Add("amount", tags[i].Amount);
				currTagInfo.Add("asset", tags[i].AssetPath);
				currTagInfo.Add("indexof", tags[i].IndexOfParentArray);
				currTagInfo.Add("prewarm", tags[i].Prewarm);
				currTagInfo.Add("group", tags[i].Group);
				tagsInfo.Add(currTagInfo);
			}
			saver.Add("tags", tagsInfo);
			

			string encoded = Json.Serialize(saver);
			if(!FilesUtility.ExistDirectoryAtResourcesaPath(folder))
				FilesUtility.MakeDirectoryAtResourcesPath(folder);
			
			FilesUtility.WriteToResourcesPath(fulldir + ".txt", encoded, FileMode.Create); 
		}
		
		/**
		 * add a tag to the bag
		 */
		public void Add(string id, GameObject obj, int amount)
		{
			// Tags added at runtime have no asset path and index -1, and keep the live object in
			// Obj, which Save does not write.
			TagDefinitions tag = new TagDefinitions(id, amount);
			tag.AssetPath = "";
			tag.IndexOfParentArray = -1;
			tag.Obj = obj;
			// Duplicate ids are not rejected; the lookups below return only the first match.
			tags.Add(tag);
		}
		
		/**
		 * search the index of the TagDefinition having the passed id
		 */
		public int IndexOf(string id)
		{
			int idx = -1;
			for(int i = 0; i < tags.Count; i++)
			{
				if(tags[i].ID == id)
				{
					idx = i;
					break;
				}
			}
			return idx;
		}
		
		/**
		 * search the path of the asset assigned to the passed object id
		 */
		public string GetEditorAssetPathByObjectID(string id)
		{
			string path = string.Empty;
			for(int i = 0; i < tags.Count; i++)
			{
				if(tags[i].ID == id)
				{
					path = tags[i].AssetPath;
					break;
				}
			}
			return path;
		}
		/**
		 * search the index of the TagDefinition having the passed id
		 */
		public int GetIndexByObjectID(string id)
		{
			int idx = -1;
			for(int i = 0; i < tags.Count; i++)
			{
				if(tags[i].ID == id)
				{
					idx = i;
					break;
				}
			}
			return idx;
		}

		/*
		 * Returns all the tag id's contained in the group with id = groupId
		 */
		public string[] GetIDByGroup(string groupId)
		{
			List<string> returnedValue = new List<string>();
			for(int index = 0; index < tags.Count; index++)
			{
				if(tags[index].Group == groupId)
				{
					returnedValue.Add(tags[index].ID);
				}
			}
			return returnedValue.ToArray();

		}
		
		/**
		 * Returns a string array containing all the tags ID belonging to this bag
		 */
		public string[] TagsID
		{
			get
			{
				string[] id = new string[tags.Count];
				for(int i = 0; i < tags.Count; i++)
				{
						id[i] = tags[i].ID;
				}
				return id;
			}
		}
	}
}
