/*
 * Abstract base for a camera effect stored as a ScriptableObject. Init attaches or finds its
 * component on a camera, and SetActive toggles it. CreateParam, SetParam and GetParam move its
 * settings to and from a matching EffectParam.
 */
using System;
using UnityEngine;

namespace GraphicsEffects
{
	[System.Serializable]
	public abstract class Effect : ScriptableObject
	{
		public static Effect Create()
		{
			// should not be called, only derived classes actually implement this method 
			return null;
		}

		#region Help Methods
		protected bool initialized;
		#endregion

		#region Public Methods

		public abstract void SetActive(bool iActive);
		

		public abstract void Init(Camera camera);
				
		public abstract EffectParam CreateParam();
		
		public abstract void SetParam(EffectParam param);

		public abstract void GetParam(EffectParam param);
		#endregion
	}
}
