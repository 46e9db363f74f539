/*
 * Serializable record for one tag: its ID, amount, optional scene object, cached hash of the ID,
 * asset path, parent-array index, prewarm flag and group. The id-taking constructors share the
 * same defaults (index -1, prewarm true, empty path and group). The copy constructor and
 * SetDefinition copy every field, and PrefabNameFromResourcesFolder turns a project asset path
 * into a Resources-relative name. TagBag fills these records from its JSON file and writes them
 * back.
 */
using UnityEngine;
using System;

namespace Schema
{
    [Serializable]
    public class TagDefinitions
    {
        public string ID;
        public int Amount;
        [HideInInspector]
        public GameObject Obj;
        /// <summary>
        /// Computed with GetHashCode in the id constructors, the same way the schema behaviours key
        /// their object dictionaries; copying keeps the source's value rather than rehashing the
        /// ID.
        /// </summary>
        [HideInInspector]
        public int Hash;
        [HideInInspector]
        public string AssetPath;
        [HideInInspector]
        public int IndexOfParentArray;
        [HideInInspector]
        public bool Prewarm;
        [HideInInspector]
        public string Group;

        public TagDefinitions()
            : this(string.Empty, 1, null)
        {

        }

        public TagDefinitions(TagDefinitions copy)
        {
            this.ID = copy.ID;
            this.Amount = copy.Amount;
            this.Obj = copy.Obj;
            this.Hash = copy.Hash;
            this.AssetPath = copy.AssetPath;
            this.IndexOfParentArray = copy.IndexOfParentArray;
            this.Prewarm = copy.Prewarm;
            this.Group = copy.Group;
        }

        public TagDefinitions(string id)
        {
            this.ID = id;
            this.Amount = 1;
            this.Obj = null;
            this.Hash = id.GetHashCode();
            this.AssetPath = string.Empty;
            this.IndexOfParentArray = -1;
            this.Prewarm = true;
            this.Group = string.Empty;
        }

        public TagDefinitions(string id, int amount)
        {
            this.ID = id;
            this.Amount = amount;
            this.Obj = null;
            this.Hash = id.GetHashCode();
            this.AssetPath = string.Empty;
            this.IndexOfParentArray = -1;
            this.Prewarm = true;
            this.Group = string.Empty;
        }

        public TagDefinitions(string id, int amount, GameObject obj)
        {
            this.ID = id;
            this.Amount = amount;
            this.Obj = obj;
            this.Hash = id.GetHashCode();
            this.AssetPath = string.Empty;
            this.IndexOfParentArray = -1;
            this.Prewarm = true;
            this.Group = string.Empty;
        }

        public void SetDefinition(TagDefinitions tag)
        {
            this.ID = tag.ID;
            this.Amount = tag.Amount;
            this.Obj = tag.Obj;
            this.Hash = tag.Hash;
            this.AssetPath = tag.AssetPath;
            this.IndexOfParentArray = tag.IndexOfParentArray;
            this.Prewarm = tag.Prewarm;
            this.Group = tag.Group;
        }

        public void SetPrefabNameInResourcesFolder(string assetPath)
        {
            AssetPath = assetPath;
        }

        public string PrefabNameFromResourcesFolder()
        {
			// An unset path yields an empty name before any indexing is done.
			if(string.IsNullOrEmpty(AssetPath))
			{
				return string.Empty;	
			}
            string finalString = string.Empty;
            // For Assets/Resources/Props/Ball.prefab, start is 7 + 9 + 1 = 17 and length is 34 -
            // 17 - 7 = 10, giving Props/Ball; the path must contain Resources and end in .prefab.
            int start = AssetPath.LastIndexOf("Resources") + "Resources".Length + 1;
            int length = AssetPath.Length - start - ".prefab".Length;
            finalString = AssetPath.Substring(start, length);

            return finalString;
        }
    }
}
