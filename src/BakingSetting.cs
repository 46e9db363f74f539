/*
 * Serializable description of one bake target, found by its id: what to render (a mesh and
 * material, or text meshes), which render texture or size to render into, and how the read-back
 * texture is formatted, filtered and compressed.
 */
using UnityEngine;

[System.Serializable]
public class BakingSetting
{
	public enum TexFormat {
		RGBA32 = 0,
		RGB24 = 1
	}
	
	public enum TextureCompression
	{
		None,
		Low,
		High
	}
	
	public string 				id;
	public Mesh					bakeMesh;
	public Material				bakeMaterial;
	public TextMesh[]			textMeshes;
	public int					renderTextureWidth;
	public int					renderTextureHeight;
	public int					renderTextureDepth;
	public RenderTexture		renderTexture;
	public TexFormat			format;
	public TextureCompression	compression = TextureCompression.High;
	public bool					readableTexture;
	public bool					calculateMipmaps = true;
	public Color 				clearColor;
	public FilterMode			filterModeRenderTexture;
	public FilterMode			filterModeFinalTexture;
	public Vector4 				uvShift;
	public Texture2D			resultTexture;
}
