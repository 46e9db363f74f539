/*
 * Fog effect that adds a MobileFog component to the camera on Init and toggles it through
 * SetActive. Its parameters carry only the enabled flag, applied by SetParam and read back by
 * GetParam. The static constructor registers Create under the hashed name.
 */
using UnityEngine;
namespace GraphicsEffects
{
	[System.Serializable]
	public class FogEffects : Effect
	{
		static FogEffects()
		{
			EffectsRegister.AddEntry(id, Create);
		}
		
		#region String Keys
		
		private static readonly string nameID = "FogEffects";
		public static string NameID
		{
			get
			{
				return nameID;
			}
		}
		
		/// <summary>
		/// Must stay below nameID, since static initializers run in text order.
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
		
		public static new Effect Create()
		{
			return ScriptableObject.CreateInstance<FogEffects>();
		}
		
		#endregion
		
		// Components
		private MobileFog fogScript;
		
		#region Implementation Methods
		
		public override void SetActive(bool iActive)
		{
			fogScript.enabled = iActive;
		}
		
		public override void Init(Camera camera)
		{			
			// This adds rather than looks up, so each Init call puts another MobileFog on the
			// camera, and only the latest one is driven here.
			fogScript = camera.gameObject.AddComponent<MobileFog>();
		}
		
		#region Setter/Getter
		
		public override EffectParam CreateParam ()
		{
			return FogEffectsParam.Create();
		}

		public override void SetParam (EffectParam param)
		{
			SetActive(param.enabled);
			// The cast throws InvalidCastException if handed another effect's parameters.
			SetParam((FogEffectsParam)param);
		}
		
		public void SetParam (FogEffectsParam param)
		{

		}

		public override void GetParam (EffectParam param)
		{
			param.enabled = fogScript.enabled;
			GetParam((FogEffectsParam)param);
		}
		
		public void GetParam (FogEffectsParam param)
		{
		}
		
		#endregion
		
		#endregion
	}
}
