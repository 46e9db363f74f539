/*
 * Parameter type for the rain effect, with no fields beyond the inherited enabled flag. Its static
 * constructor registers Create in EffectParamRegister under a hashed id.
 */
using UnityEngine;

namespace GraphicsEffects
{
	[System.Serializable]
	public class RainEffectsParam : EffectParam
	{
		static RainEffectsParam()
		{
			EffectParamRegister.AddEntry(id, Create);
		}
		
		#region String Keys
		
		private static readonly int id = "RainEffectsParam".GetHashCode();
		public static int ID
		{
			get
			{
				return id;
			}
		}
		
		#endregion
		
		#region Creational
		
		public static new EffectParam Create()
		{
			return ScriptableObject.CreateInstance<RainEffectsParam>();
		}
		
		#endregion
		
		#region Clone Methods
		
		protected override EffectParam CloneInternal ()
		{
			// A blank instance is enough, because the base Clone copies name and enabled.
			return Create();
		}
		
		#endregion
	}
}
