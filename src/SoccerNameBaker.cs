/*
 * Renders a set of text meshes through this GameObject's camera into a render texture and reads
 * the image back into a new Texture2D. BakeTexture sets up the target and calls Camera.Render,
 * which triggers OnPostRender before returning. OnPostRender reads the pixels, clears the busy
 * flag, releases any temporary target and invokes onBaked. The component and the camera stay
 * disabled between bakes, so neither one renders or reads back on its own.
 */
using UnityEngine;

public class SoccerNameBaker : MonoBehaviour
{
	private bool busy = false;
	/// <summary>
	/// This is true only when the target came from RenderTexture.GetTemporary and must be released
	/// after read-back.
	/// </summary>
	private bool createdTempRenderTexture = false;
	
	private bool alphaChannel = true;
	private bool mipmapsSupport = true;
	private bool readableTexture = true;
	
	private Camera renderCamera = null;
	private RenderTexture targetTexture = null;
	
	public System.Action<Texture2D> onBaked;
    public bool compressEnabled = false;

   public bool Busy { 
       get { return busy;}
   }

	void Awake ()
	{
		GameObject go = gameObject;
		renderCamera = go.GetComponent<Camera>();
		renderCamera.enabled = false;
	}
	
	void Start () {
        enabled = false;
		renderCamera.enabled = false;
    }

	public void BakeTexture(TextMesh[] textMeshes, int w, int h, int d, bool alpha, bool mipmaps, bool readable, Color clearColor, System.Action<Texture2D> bakeComplete)
	{
		// A call made while busy is ignored, and its callback never fires.
		if (!busy)
		{
			createdTempRenderTexture = true;
			targetTexture = RenderTexture.GetTemporary(w, h, d, RenderTextureFormat.ARGB32);
			targetTexture.filterMode = FilterMode.Point;
			
			BakeTexture(textMeshes, targetTexture, alpha, mipmaps, readable, clearColor, bakeComplete);
		}
	}
	
	public void BakeTexture(TextMesh[] textMeshes, RenderTexture renderTexture, bool alpha, bool mipmaps, bool readable, Color clearColor, System.Action<Texture2D> bakeComplete)
	{
		if (!busy)
		{
			// set default values
			busy = true;
			onBaked = bakeComplete;
			
			alphaChannel = alpha;
			mipmapsSupport = mipmaps;
			readableTexture = readable;
			
			// set render target properties
			targetTexture = renderTexture;  
			renderCamera.targetTexture = targetTexture;
			// set object
			for (int i = 0; i < textMeshes.Length; ++i)
			{
				// The meshes are moved to the bake layer and shown only for the duration of
				// Render, then hidden again.
				textMeshes[i].gameObject.layer = LayerMask.NameToLayer("BakeTextureLayer");
				textMeshes[i].renderer.enabled = true;
			}
			Color originalClearColor = renderCamera.backgroundColor;
			renderCamera.backgroundColor = clearColor;
			
			renderCamera.enabled = true;
			// OnPostRender runs only on an enabled script, so the script is enabled before Render.
			enabled = true;
			renderCamera.Render ();
			targetTexture.MarkRestoreExpected ();
			for (int i = 0; i < textMeshes.Length; ++i)
			{
				textMeshes[i].renderer.enabled = false;
			}
			
			renderCamera.backgroundColor = originalClearColor;
		}
	}
	
	// Baking callback
	void OnPostRender ()
	{            
		Texture2D bakedTexture;
		if (alphaChannel)
		{
			bakedTexture = new Texture2D(targetTexture.width, targetTexture.height, TextureFormat.ARGB32, mipmapsSupport);
		}
		else
		{
			bakedTexture = new Texture2D(targetTexture.width, targetTexture.height, TextureFormat.RGB24, mipmapsSupport);
		}

		bakedTexture.ReadPixels (new Rect (0, 0, targetTexture.width, targetTexture.height), 0, 0);
		// The second argument drops the CPU copy only when the texture is neither readable nor
		// about to be compressed, because Compress needs the pixel data; after compression, a
		// non-readable texture is released with Apply(false, true).
		bakedTexture.Apply (mipmapsSupport, !readableTexture && !compressEnabled);
        if (compressEnabled)
        {
            bakedTexture.Compress(false);
            if (!readableTexture)
            {
                bakedTexture.Apply (false, true);
            }
        }
		// This is reset before the callback, so a callback that starts another bake is accepted.
		busy = false;
	    renderCamera.enabled = false;

        enabled = false;
		
		if (createdTempRenderTexture)
		{
			createdTempRenderTexture = false;
			RenderTexture.ReleaseTemporary (targetTexture);
		}
		if (onBaked != null) { onBaked(bakedTexture); }
	 }
}
