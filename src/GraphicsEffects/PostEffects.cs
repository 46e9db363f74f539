/*
 * Post-processing effect. Init adds a PostEffect component to the camera and hands it the two
 * shaders assigned on this asset. SetParam copies bloom, blur, dirt and depth-of-field values into
 * the component, and GetParam reads them back. Activation also depends on
 * PerformanceManager.PostEffects, and depth of field is added to or removed from ShadingCenter by
 * name. The static constructor registers Create under the hashed name.
 */
using UnityEngine;
using System;

namespace GraphicsEffects
{
	[System.Serializable]
	public class PostEffects : Effect
	{
		static PostEffects()
		{
			EffectsRegister.AddEntry(id, Create);
		}
		
		#region String Keys
		
		private static readonly string nameID = "PostEffects";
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
			return ScriptableObject.CreateInstance<PostEffects>();
		}
		
		#endregion
		
		// Shaders
		public Shader bloomDofShader;
		public Shader blurShader;
		
		// Components
		private PostEffect postEffect;
		
		#region Properties
		
		/// <summary>
		/// Forwards to the component, so reading it before Init throws.
		/// </summary>
		public RenderTexture blurredRenderTexture 
		{ get { return postEffect.blurredRenderTexture; } }
		
		#endregion
		
		#region Implementation Methods
		
		public override void SetActive(bool iActive)
		{
			postEffect.enabled = iActive;
		}
		
		public PostEffect PostEffectComponent
		{
			get
			{
				return postEffect;
			}
		}
		
		public override void Init (Camera camera) 
		{
			// Each Init adds another PostEffect, and this instance then drives the newest one.
			postEffect = camera.gameObject.AddComponent<PostEffect>();
			postEffect.bloomDofShader = bloomDofShader;
			postEffect.blurShader = blurShader;
			postEffect.blurredRenderTexture = blurredRenderTexture;
		}
		
		#region Setter/Getter
		
		public override EffectParam CreateParam ()
		{
			return PostEffectsParam.Create();
		}

		public override void SetParam (EffectParam param)
		{
			// Values are applied before activation. The component stays off while the performance
			// switch is off, even if the preset is enabled.
			SetParam((PostEffectsParam)param);
			SetActive(param.enabled && PerformanceManager.PostEffects);
		}
		
		public void SetParam (PostEffectsParam param)
		{
			postEffect.bloomColor = param.bloomColor;
			postEffect.bloomIntensity = param.bloomIntensity;
			postEffect.bloomThreshhold = param.bloomThreshhold;
			postEffect.blurSize = param.blurSize;
			postEffect.dirtiness = param.dirtiness;
			postEffect.dirtTexture = param.dirtTexture;
			postEffect.nearFactor = param.nearFactor;
			postEffect.farFactor = param.farFactor;
			// Depth of field is registered only when both the preset and its DOF flag are on; any
			// other combination removes it.
			if(param.DOF && param.enabled)
			{
				ShadingCenter.Instance.AddEffects("DOF");
			}
			else
			{
				ShadingCenter.Instance.RemoveEffects("DOF");
			}
			postEffect.DIRT_ENABLED = param.DIRT;
			postEffect.DOF_ENABLED = param.DOF;
			postEffect.BLOOM_ENABLED = param.BLOOM;
		}

		public override void GetParam (EffectParam param)
		{
			GetParam((PostEffectsParam)param);
		}
		
		public void GetParam (PostEffectsParam param)
		{
			param.blurSize = postEffect.blurSize;
			param.bloomColor = postEffect.bloomColor;
			param.bloomIntensity = postEffect.bloomIntensity;
			param.bloomThreshhold = postEffect.bloomThreshhold;
			param.dirtiness = postEffect.dirtiness;
			param.dirtTexture = postEffect.dirtTexture;
			param.nearFactor = postEffect.nearFactor;
			param.farFactor = postEffect.farFactor;
			param.DIRT = postEffect.DIRT_ENABLED;
			param.BLOOM = postEffect.BLOOM_ENABLED;
			param.DOF = postEffect.DOF_ENABLED;
			// enabled is read from the component. After SetParam with the performance switch off,
			// saving therefore writes false back into the preset.
			param.enabled = postEffect.enabled;
		}
		#endregion
		
		#endregion
	}
}
