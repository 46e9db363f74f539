/*
 * Loads a JSON resource that maps competition type names to sprite names, with optional nested
 * levels, and works out which icon sprite to show for a competition. CompetitionsIcon is a
 * singleton created on first access, and it parses the file at that moment. Each root entry
 * becomes a CompetitionToSpriteName keyed by its type, and the level list of an entry becomes
 * child entries keyed by their own type. The type's sprite is used; if that sprite is empty, the
 * sprite of the matching level entry is used instead.
 */
using UnityEngine;
using System;
using FootballManagement;

/// <summary>
/// Key names read from the JSON file, and the resource path of that file.
/// </summary>
public static class CompetitionTag {
	public static string Root = "competition";
	public static string Type = "type";
	public static string spriteName = "iconName";
	public static string Level = "level";
	
	public static string fileConf = "Conf/UI/MenuStadium_Competitions";
}

public class CompetitionToSpriteName {
	/// <summary>
	/// The type and iconName keys must be present. A level key, if present, must hold a list of
	/// dictionaries with the same shape, which are parsed recursively; a duplicate type within one
	/// list makes Dictionary.Add throw.
	/// </summary>
	public CompetitionToSpriteName(System.Collections.Generic.Dictionary<string, System.Object> nDict) {
		this.type = nDict[CompetitionTag.Type] as string;
		this.spriteName = nDict[CompetitionTag.spriteName] as string;
		if(nDict.ContainsKey(CompetitionTag.Level)) {
			System.Collections.Generic.List<System.Object> tmpList = nDict[CompetitionTag.Level] as System.Collections.Generic.List<System.Object>;
			this.levels = new System.Collections.Generic.Dictionary<string, CompetitionToSpriteName>(tmpList.Count);
			for(int i=0; i<tmpList.Count; i++) {
				CompetitionToSpriteName level = new CompetitionToSpriteName((System.Collections.Generic.Dictionary<string, System.Object>)tmpList[i]);
				this.levels.Add(level.type, level);
				level = null;
			}
		}
	}
	
	public string type {get; private set;}
	public string spriteName {get; private set;}
	private System.Collections.Generic.Dictionary<string, CompetitionToSpriteName> levels;
	
	~CompetitionToSpriteName() {
		if(levels!=null) {
			levels.Clear();
		}
		levels = null;
		
		this.spriteName = null;
		this.type = null;
	}
	
	/// <summary>
	/// Returns null for an entry without levels; on an entry that has levels, an unknown key throws
	/// KeyNotFoundException.
	/// </summary>
	public CompetitionToSpriteName this[string idx] {
		get { 
			if(levels==null) return null;
			
			return levels[idx];	
		}
	}
}

public class CompetitionsIcon {
	private System.Collections.Generic.Dictionary<string, CompetitionToSpriteName> iconsNames;
	
	private CompetitionsIcon() {
	}
	private static CompetitionsIcon instance = null;
	
	~CompetitionsIcon() {
		iconsNames.Clear();
		iconsNames = null;
	}
	
	public static CompetitionsIcon getInstance() {
		if(instance==null) {
			instance = new CompetitionsIcon();
			instance.Init(CompetitionTag.fileConf);
		}
		
		return instance;
	}
	
	/// <summary>
	/// Parses the root list into iconsNames keyed by type, then unloads the text asset.
	/// </summary>
	public void Init(string jsonFilename) {
		TextAsset textAsset = Resources.Load(jsonFilename) as TextAsset;
		
		if (textAsset != null) {
			System.Collections.Generic.Dictionary<string, System.Object> outerDict = MiniJSON.Json.Deserialize(textAsset.text) as System.Collections.Generic.Dictionary<string, System.Object>;
			
			System.Collections.Generic.List<System.Object> tmpList = outerDict[CompetitionTag.Root] as System.Collections.Generic.List<System.Object>;
			iconsNames = new System.Collections.Generic.Dictionary<string, CompetitionToSpriteName>(tmpList.Count);
			for(int i=0; i<tmpList.Count; i++) {
				System.Collections.Generic.Dictionary<string, System.Object> nDict = (System.Collections.Generic.Dictionary<string, System.Object>)tmpList[i];
				CompetitionToSpriteName compIcon = new CompetitionToSpriteName(nDict);
				iconsNames.Add(compIcon.type, compIcon);
				compIcon = null;
			}
		}
		
		Resources.UnloadAsset(textAsset);
		textAsset = null;
	}
	
	public CompetitionToSpriteName this[string idx] {
		get { 
			return iconsNames[idx];
		}
	}
	
	/// <summary>
	/// The level is looked up by its string form, so level 2 uses key "2". For example, a type
	/// entry with an empty sprite and levels "1" and "2" gives the sprite of level "2" for a
	/// level-2 competition. Lookups go through the singleton instance.
	/// </summary>
	public string competitionToSpriteName(CompetitionData nCompetition) {
		string compIcon = string.Empty;
		CompetitionType type = nCompetition.Type;
		string level = nCompetition.Level + string.Empty;
		string typeName = Enum.GetName(typeof(CompetitionType), type);
		
		if(instance[typeName]!=null) {
			compIcon = instance[typeName].spriteName;
			if(compIcon.Equals(string.Empty) && instance[typeName][level]!=null) {
				compIcon = instance[typeName][level].spriteName;
			}
		}
		
		return compIcon;
	}
}
