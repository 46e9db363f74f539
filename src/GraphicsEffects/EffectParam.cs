using UnityEngine;
using System;

namespace GraphicsEffects
{
	[System.Serializable]
	public abstract class EffectParam : ScriptableObject, ICloneable
	{
		private static readonly int id = "EffectParam".GetHashCode();
		private static bool registered;
		public static int ID
		{
			get
			{
				// The entry is added on the first read only, since the register throws on a repeated key.
				if (!registered)
				{
					EffectParamRegister.AddEntry(id, Create);
					registered = true;
				}
				return id;
			}
		}

		public bool enabled = true;

		public static EffectParam Create()
		{
			return null;
		}

		protected abstract EffectParam CloneInternal ();	

		public object Clone ()
		{
			EffectParam clone = CloneInternal ();
			// Keeps the name, since CloneInternal builds an unnamed instance.
			clone.name = this.name;
			clone.enabled = this.enabled;
			return clone;
		}
	}
}
