using UnityEngine;

/// <summary>
/// Camera image effect: bloom, depth of field and lens dirt over the rendered frame, with a
/// blurred copy of the frame (blurredRenderTexture) that other effects, such as
/// HorizonReflection, sample. Its settings are set by GraphicsEffects.PostEffects.
/// </summary>
public class PostEffect : MonoBehaviour
{
	public Shader bloomDofShader;
	public Shader blurShader;
	public RenderTexture blurredRenderTexture;

	public bool BLOOM_ENABLED;
	public bool DOF_ENABLED;
	public bool DIRT_ENABLED;

	public float blurSize = 1.0f;
	public float bloomThreshhold = 0.25f;
	public float bloomIntensity = 0.75f;
	public Color bloomColor = Color.white;
	public float nearFactor = 1f;
	public float farFactor = 1f;
	public Texture2D dirtTexture;
	public float dirtiness = 0.75f;
}
