/*
 * Rain effect asset that holds serialized references to ripple, streak and thunder-flash materials
 * and to rain and thunder audio clips. Its static constructor registers Create in EffectsRegister
 * under the hashed name, and its settings travel as RainEffectsParam.
 */
using UnityEngine;

namespace GraphicsEffects
{
	[System.Serializable]
	public class RainEffects : Effect
	{
		static RainEffects()
		{
			EffectsRegister.AddEntry(id, Create);
		}
		
		#region String Keys
		
		private static readonly string nameID = "RainEffects";
		public static string NameID
		{
			get
			{
				return nameID;
			}
		}
		
		/// <summary>
		/// Must stay below nameID, since static initializers run in text order; with nameID still
		/// null, this would throw.
		/// </summary>
		private static readonly int id = nameID.GetHashCode();
		public static int ID
		{
			get
			{
				return id;
			}
		}
		
		#endregion
		
		#region Creational
		
		/// <summary>
		/// new hides the base Create, so only calls through this type, or through the registered
		/// delegate, produce a RainEffects.
		/// </summary>
		public static new Effect Create()
		{
			return ScriptableObject.CreateInstance<RainEffects>();
		}
		
		#endregion
		
		// Components
		[SerializeField]
		private Material ripplesMaterial;
		[SerializeField]
		private Material streaksMaterial;		
		[SerializeField]
		private Material thunderFlashMaterial;	
		[SerializeField]
		private AudioClip rainLoop;
		[SerializeField]
		private AudioClip thunderClip;

		#region Implementation Methods
		
		public override void SetActive(bool iActive)
		{

		}
		
		public override void Init(Camera camera)
		{	

		}
		
		public void Rain(bool iOnOff)
		{

		}
		
		#region Setter/Getter
		
		public override EffectParam CreateParam ()
		{
			return RainEffectsParam.Create();
		}

		public override void SetParam (EffectParam param)
		{
			SetActive(param.enabled);
			// The cast throws InvalidCastException if handed another effect's parameters.
			SetParam((RainEffectsParam)param);
		}
		
		public void SetParam (RainEffectsParam param)
		{

		}

		public override void GetParam (EffectParam param)
		{
			GetParam((RainEffectsParam)param);
		}
		
		public void GetParam (RainEffectsParam param)
		{

		}

		#endregion
		
		#endregion
	}
}
