/*
 * Serializable parameter set for PostEffects, covering blur, bloom, depth of field and lens dirt.
 * Its static constructor registers Create in EffectParamRegister. CloneInternal copies every
 * field, so the base Clone yields a full copy.
 */
using UnityEngine;
namespace GraphicsEffects
{
	[System.Serializable]
	public class PostEffectsParam : EffectParam
	{
		static PostEffectsParam()
		{
			EffectParamRegister.AddEntry(id, Create);
		}
		
		#region String Keys
		
		private static readonly int id = "PostEffectsParam".GetHashCode();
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
			return ScriptableObject.CreateInstance<PostEffectsParam>();
		}
		
		#endregion
		
		/// <summary>
		/// Range attributes only bound the Inspector sliders; values set from code are not clamped.
		/// </summary>
		[Range(4f, 30f)]
		public int imageReduction = 4;
		
		[Range(1f, 4.5f)]
		public float blurSize = 1.0f;
		
		/// <summary>
		/// The upper-case flags switch bloom, depth of field and dirt on the component. PostEffects
		/// also checks DOF together with enabled to register depth of field.
		/// </summary>
		public bool BLOOM;
		
		[Range(0.0f, 1.5f)]
		public float bloomThreshhold = 0.25f;
		
		[Range(0.0f, 2.5f)]
		public float bloomIntensity = 0.75f;
		
		public Color bloomColor = Color.white;
		
		public bool DOF;
		
		public float nearFactor = 1;
		
		public float farFactor = 1.0f;
		
		public bool DIRT;
		
		public Texture2D dirtTexture;	
		
		[Range(0.0f, 10.0f)]
		public float dirtiness = 0.75f;
		
		#region Clone Methods
		
		protected override EffectParam CloneInternal ()
		{
			PostEffectsParam param =  Create() as PostEffectsParam;
			param.imageReduction = imageReduction;
			param.blurSize = blurSize;
			param.BLOOM = BLOOM;
			param.bloomThreshhold = bloomThreshhold;
			param.bloomIntensity = bloomIntensity;
			param.bloomColor = bloomColor;
			param.DOF = DOF;
			param.nearFactor = nearFactor;
			param.farFactor = farFactor;
			param.DIRT = DIRT;
			// Copied by reference, so the clone and the source share one texture.
			param.dirtTexture = dirtTexture;
			param.dirtiness = dirtiness;
			return param;
		}
		
		#endregion
	}
}
