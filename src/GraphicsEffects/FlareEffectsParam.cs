using UnityEngine;

namespace GraphicsEffects
{
	[System.Serializable]
	public class FlareEffectsParam : EffectParam
	{
		static FlareEffectsParam()
		{
			EffectParamRegister.AddEntry(id, Create);
		}
		
		#region String Keys
		
		private static readonly int id = "FlareEffectsParam".GetHashCode();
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
			return ScriptableObject.CreateInstance<FlareEffectsParam>();
		}
		
		#endregion
		
		#region Clone Methods
		
		protected override EffectParam CloneInternal ()
		{
			return Create();
		}
		
		#endregion
	}
}
