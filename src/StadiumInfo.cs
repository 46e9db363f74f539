/*
 * Serializable asset describing one stadium: default texture and detail names per material,
 * lightmap names, and per-ambient material lists and light placements. Each lookup is a linear
 * search by ambient id or material name. The GetUnique methods compare this asset's names against
 * other StadiumInfo assets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class StadiumInfo : ScriptableObject {

    [SerializeField]
		public string stadiumName;

		[SerializeField]
    public List<StadiumMaterialInfo> stadiumMaterialsInfo = new List<StadiumMaterialInfo>();

    [SerializeField]
    public List<string> lightmapsNames = new List<string>();

		[SerializeField]
		public List<CustomMaterialInfo> customMaterialsInfo = new List<CustomMaterialInfo>();

		[SerializeField]
		public List<CustomLightInfo> customLightInfo = new List<CustomLightInfo>();

		public static StadiumInfo Create () {
			return ScriptableObject.CreateInstance <StadiumInfo>();
		}

		/// <summary>
		/// Keeps names that end in '_' or '-', then ambientName, then '-' and optional digits,
		/// ignoring case. For NIGHT, Arena_night-2 and Arena-NIGHT- match but Arena_NIGHT2 does
		/// not. ambientName goes into the pattern as written, and the result keeps the list order.
		/// </summary>
		public string[] GetLightmapsForAmbient(string ambientName){
				List<string> result = new List<string>();
				for(int i=0; i<lightmapsNames.Count; ++i){
						string pattern = @""+"^.*[_-]{1}"+ambientName+"-[0-9]*$"+@"";
						if(Regex.IsMatch(lightmapsNames[i], pattern, RegexOptions.IgnoreCase)){
								result.Add(lightmapsNames[i]);
						}
				}

				return result.ToArray();
		}

		/// <summary>
		/// Returns the list of the first entry whose ambientId equals ambientName exactly, or null
		/// when none does.
		/// </summary>
		public List<StadiumMaterialInfo> GetCustomMaterialsInfoForAmbient(string ambientName){
				for (int i = 0; i < customMaterialsInfo.Count; i++) {
						if (customMaterialsInfo [i].ambientId == ambientName) {
								return customMaterialsInfo [i].materialsInfo;
						}
				}
				return null;
		}

		/// <summary>
		/// Writes position and rotation only on a match; when it returns false the caller's values
		/// are left as they were.
		/// </summary>
		public bool GetLightForAmbient(string ambientName, ref Vector3 position, ref Vector3 rotation){
				for (int i = 0; i < customLightInfo.Count; i++) {
						if (customLightInfo [i].ambientId == ambientName) {
								position = customLightInfo [i].position;
								rotation = customLightInfo [i].rotatiom;
								return true;
						}
				}
				return false;
		}

		/// <summary>
		/// Skips entries with no target material and returns string.Empty, not null, when no
		/// material name matches.
		/// </summary>
		public string GetDefaultTextureForMaterial(string materialName){
				for(int i=0; i<stadiumMaterialsInfo.Count; ++i){
						if(stadiumMaterialsInfo[i].targetMaterial!=null && stadiumMaterialsInfo[i].targetMaterial.name == materialName){
								return stadiumMaterialsInfo[i].textureName;
						}
				}
				return string.Empty;
		}

		public bool HasTexture(string textureName){
				for(int i=0; i<stadiumMaterialsInfo.Count; ++i){
						if(stadiumMaterialsInfo[i].textureName == textureName){
								return true;
						}
				}
				return false;
		}

		public bool HasDetail(string detailName){
				for(int i=0; i<stadiumMaterialsInfo.Count; ++i){
						if(stadiumMaterialsInfo[i].detailName == detailName){
								return true;
						}
				}
				return false;
		}

		/// <summary>
		/// Returns this asset's texture names that none of infos contain. With no infos every name
		/// is returned, and a name listed twice here is returned twice.
		/// </summary>
		public string[] GetUniqueTextures(params StadiumInfo[] infos){
				List<string> result = new List<string>();

				for(int i=0; i<stadiumMaterialsInfo.Count; ++i){
						bool found = false;

						for(int j=0; j<infos.Length; ++j){
								if(infos[j].HasTexture(stadiumMaterialsInfo[i].textureName)){
										found = true;
										break;
								}
						}

						if(!found){
								result.Add(stadiumMaterialsInfo[i].textureName);
						}
				}

				return result.ToArray();
		}

		public string[] GetUniqueDetails(params StadiumInfo[] infos){
				List<string> result = new List<string>();

				for(int i=0; i<stadiumMaterialsInfo.Count; ++i){
						bool found = false;

						for(int j=0; j<infos.Length; ++j){
								if(infos[j].HasDetail(stadiumMaterialsInfo[i].detailName)){
										found = true;
										break;
								}
						}

						if(!found){
								result.Add(stadiumMaterialsInfo[i].detailName);
						}
				}

				return result.ToArray();
		}
		
	[System.Serializable]
	public class StadiumMaterialInfo{
			public Material targetMaterial;
			public string textureName;
			public string detailName;
	}

	[System.Serializable]
	public class CustomMaterialInfo{
			public string ambientId;
			public List<StadiumMaterialInfo> materialsInfo = new List<StadiumMaterialInfo>();
	}

	[System.Serializable]
	public class CustomLightInfo{
			public string ambientId;
			public Vector3 position;
			public Vector3 rotatiom;
	}
}
