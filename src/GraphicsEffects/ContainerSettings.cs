/*
 * Named preset of effect parameters, keyed by an id hashed from its name. It holds one EffectParam
 * per effect of an EffectsContainer, in the container's order. Create builds fresh defaults from a
 * container, EffectsContainer.SetSetting and SaveSetting apply from it or read into it, and Clone
 * makes a deep copy.
 */
using System;
using UnityEngine;

namespace GraphicsEffects
{
	[System.Serializable]
	public class ContainerSettings : ScriptableObject, ICloneable
	{
		[SerializeField]
		private int id;

		private ContainerSettings()
		{
		}

		/// <summary>
		/// Setting the name also re-derives id from its hash, which keeps the two in step. Equal
		/// names give equal ids, so two presets named alike share an id.
		/// </summary>
		public string Name
		{
			set
			{
				name = value;
				id = value.GetHashCode();
			}
		}
				
		public int ID
		{
			get
			{
				return id;
			}
		}
		
		[SerializeField]
		public EffectParam[] settings;
	
		#region ICloneable MEMBERS
		/// <summary>
		/// Returns a new object with same values
		/// </summary>
		public object Clone()
		{
			return CloneInternal();
		}
		
		protected ContainerSettings CloneInternal()
		{
			// Each parameter is cloned, so editing the copy leaves this preset untouched. A null
			// settings array throws on Length.
			ContainerSettings clone = ScriptableObject.CreateInstance<ContainerSettings>();
			clone.Name = name;
			clone.settings = new EffectParam[settings.Length];
			for(int i = 0; i < settings.Length; i ++)
			{
				clone.settings[i] = (EffectParam)settings[i].Clone();
			}
			return clone;
		}

		#endregion
		/// <summary>
		/// Returns a new preset holding fresh parameters for every effect of the container
		/// </summary>
		public static ContainerSettings Create(string iName, EffectsContainer iContainer)
		{
			ContainerSettings preset = ScriptableObject.CreateInstance<ContainerSettings>();
			preset.name = iName;
			preset.id = iName.GetHashCode();
			preset.settings = iContainer.GetAllEffectsParam();
			return preset;
		}
	}
}
