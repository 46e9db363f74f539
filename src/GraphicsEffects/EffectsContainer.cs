/*
 * Ordered, id-keyed collection of camera effects, saved as an asset. Two parallel lists hold the
 * ids and the effects at matching indexes. Init binds every effect to a camera. Presets move
 * between the effects and ContainerSettings by position, so a preset fits only a container with
 * the effect order that produced it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GraphicsEffects
{
	[System.Serializable]
	public class EffectsContainer : ScriptableObject
	{
		#region Containers
		/// <summary>
		/// Must stay the same length as effectsList and aligned index by index; each mutator below
		/// changes both lists together.
		/// </summary>
		[SerializeField]
		List<int> idList = new List<int>();
		[SerializeField]
		List<Effect> effectsList = new List<Effect>();
		#endregion
		
		public void Init(Camera camera)
		{
			for(int i = 0; i < effectsList.Count; i ++)
			{
				effectsList[i].Init(camera);
			}
		}
		
		public Effect this[int id]
		{
			get
			{
				// IndexOf gives −1 for an unknown id, which makes the list indexer throw. With
				// duplicate ids, the first match wins.
				return effectsList[idList.IndexOf(id)];
			}
		}
		
		public void AddEffect(int iID, Effect iEffect)
		{
			idList.Add(iID);
			effectsList.Add(iEffect);
		}
		
		public Effect[] GetAllEffects()
		{
			// Returns null only when the list is missing; an empty list gives an empty array.
			Effect[] Effects = null;
			if(effectsList != null)
			{
				Effects = effectsList.ToArray();
			}			
			return Effects;
		}
		
		public void SetEffects(bool iOnOff)
		{
			for(int i = 0; i < effectsList.Count; i ++)
			{
				effectsList[i].SetActive(iOnOff);
			}			
		}
		
		public string[] GetAllEffectsName()
		{
			string[] stringList = new string[effectsList.Count];
			for(int i = 0; i < stringList.Length; i ++)
			{
				stringList[i] = effectsList[i].name;
			}			
			return stringList;
		}
		
		public EffectParam[] GetAllEffectsParam()
		{			
			EffectParam[] containerSettings = new EffectParam[effectsList.Count];
			for(int i = 0; i < containerSettings.Length; i ++)
			{
				containerSettings[i] = effectsList[i].CreateParam();
				// Each fresh parameter is named after its effect plus "Param", so an effect named
				// Fog yields FogParam.
				containerSettings[i].name = effectsList[i].name + "Param";
			}			
			return containerSettings;
		}
		
		public EffectType GetEffectsTypeByID<EffectType>(int iID) where EffectType : Effect
		{
			return this[iID] as EffectType;
		}
		
		public void SetSetting(ContainerSettings iSetting)
		{
			// Applies by position: setting i goes to effect i. A preset with more entries than
			// there are effects throws, and with fewer, the remaining effects keep their values.
			for(int i = 0; i < iSetting.settings.Length; i ++)
			{
				effectsList[i].SetParam(iSetting.settings[i]);
			}
		}
		
		public void SaveSetting(ContainerSettings iSetting)
		{
			// Writes each effect's current state into the preset's existing parameter objects, in
			// place.
			for(int i = 0; i < iSetting.settings.Length; i ++)
			{
				effectsList[i].GetParam(iSetting.settings[i]);
			}	
		}
		
		public void Remove(int iID)
		{
			// An unknown id gives RemoveAt(−1), which throws.
			RemoveAt(idList.IndexOf(iID));
		}
		
		public void Remove(Effect iEffect)
		{
			RemoveAt(effectsList.IndexOf(iEffect));
		}
		
		public void RemoveAt(int index)
		{
			idList.RemoveAt(index);
			effectsList.RemoveAt(index);
		}
		
		public int Count
		{
			get
			{
				return idList.Count;
			}
		}
		
		public void Clear()
		{
			idList.Clear();
			effectsList.Clear();
		}
	}
}
