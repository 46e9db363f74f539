using UnityEngine;
using System;

namespace GraphicsEffects
{
	[System.Serializable]
	public abstract class EffectParam : ScriptableObject, ICloneable
	{
		private static readonly int id = "EffectParam".GetHashCode();
		public static int ID
		{
			get
			{
				// Each read adds the entry again, and the register throws on the second read.
				EffectParamRegister.AddEntry(id, Create);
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
			return clone;
		}
	}
}
