/*
 * Flare effect that drives the camera's existing FlareLayer behaviour, switching it off on Init
 * and toggling it through SetActive. Its parameters carry only the enabled flag, which GetParam
 * reads from the behaviour. The static constructor registers Create in EffectsRegister under the
 * hashed name.
 */
using UnityEngine;
namespace GraphicsEffects
{
	[System.Serializable]
	public class FlareEffects : Effect
	{
		/// <summary>
		/// Static field initializers run before this body, so id is already set when the entry is
		/// added.
		/// </summary>
		static FlareEffects()
		{
			EffectsRegister.AddEntry(id, Create);
		}
		
		#region String Keys
		
		private static readonly string nameID = "FlareEffects";
		public static string NameID
		{
			get
			{
				return nameID;
			}
		}
		
		/// <summary>
		/// Must stay below nameID, because static initializers run in text order; with nameID still
		/// null, this hash call would throw.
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
		/// delegate, produce a FlareEffects.
		/// </summary>
		public static new Effect Create()
		{
			return ScriptableObject.CreateInstance<FlareEffects>();
		}
		
		#endregion
		
		// Components
		[SerializeField]
		private Behaviour flareScript;
	
		#region Implementation Methods
		
		public override void SetActive(bool iActive)
		{
			flareScript.enabled = iActive;
		}
		
		public override void Init (Camera camera)
		{
			// The camera must already carry a FlareLayer. Without one, the cast yields null and
			// the SetActive call right after it throws.
			flareScript = (Behaviour)(camera.gameObject.GetComponent("FlareLayer") ? camera.gameObject.GetComponent("FlareLayer") : camera.gameObject.GetComponent("FlareLayer"));
			SetActive (false);
		}
		
		#region Setter/Getter

		public override EffectParam CreateParam ()
		{
			return FlareEffectsParam.Create();
		}

		public override void SetParam (EffectParam param)
		{
			SetActive(param.enabled);
		}
		
		public void SetParam (FlareEffectsParam param)
		{
		}

		public override void GetParam (EffectParam param)
		{
			param.enabled = flareScript.enabled;
			GetParam((FlareEffectsParam)param);
		}
		
		public void GetParam (FlareEffectsParam param)
		{
		}
		
		#endregion

		#endregion
	}
}
