/*
 * Renders a mesh with a given material through this GameObject's camera into a render texture and
 * reads the result back into a new Texture2D, and, when a result texture is supplied, also pastes
 * it into a region of that texture. BakeTexture places the mesh on a temporary GameObject and
 * calls Camera.Render. OnPostRender then reads back, clears busy, releases any temporary target
 * and calls onBaked before Render returns. Padding and its helpers grow opaque pixel regions into
 * neighbouring transparent pixels, one pixel per pass, first horizontally and then, through a
 * transpose, vertically.
 */
using UnityEngine;

public class TextureBaker : MonoBehaviour 
{
    const int MAX_PAD = 5;
 
    private bool busy = false;
    private bool createdTempRenderTexture = false;
    
    private bool staticMesh = true;
    private bool alphaChannel = true;
    private bool mipmapsSupport = true;
    private bool readableTexture = true;
    
    private Camera renderCamera = null;
    private RenderTexture targetTexture = null;
    
    public System.Action<Texture2D> onBaked;

    public bool compressEnabled = false;

    private FilterMode filterMode;

    /// <summary>
    /// When this is set, OnPostRender also copies each bake into this texture at an offset taken
    /// from mUvShift.
    /// </summary>
    private Texture2D resultTexture = null;
    /// <summary>
    /// Only x and y are used, as fractions of the result texture's width and height.
    /// </summary>
    private Vector4 mUvShift = new Vector4();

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
	
	public void BakeTexture(Mesh mesh, Material material, Vector4 uvShift, int w, int h, int d, bool alpha, bool mipmaps, bool readable, Color clearColor, FilterMode filterModeRT, FilterMode filterModeFT, Texture2D iResult, System.Action<Texture2D> bakeComplete)
	{
		// A call made while busy is ignored, and its callback never fires.
		if (!busy)
		{
			createdTempRenderTexture = true;
			targetTexture = RenderTexture.GetTemporary(w, h, d, RenderTextureFormat.ARGB32);
            // This is the render texture's filter; the read-back texture gets filterModeFT
            // separately.
            targetTexture.filterMode = filterModeRT;
            targetTexture.wrapMode = TextureWrapMode.Clamp;
			
			BakeTexture(mesh, material, targetTexture, uvShift, alpha, mipmaps, readable, clearColor, filterModeFT, iResult, bakeComplete);
		}
	}
	
	public void BakeTexture(Mesh mesh, Material material, RenderTexture renderTexture, Vector4 uvShift, bool alpha, bool mipmaps, bool readable, Color clearColor, FilterMode filter, Texture2D iResult, System.Action<Texture2D> bakeComplete)
	{
		mUvShift = uvShift;
		resultTexture = iResult;
		
		if (!busy)
		{
			// set default values
			busy = true;
			onBaked = bakeComplete;
			
			alphaChannel = alpha;
			mipmapsSupport = mipmaps;
			readableTexture = readable;
            filterMode = filter;	
			
			// set render target properties
			targetTexture = renderTexture;  
			renderCamera.targetTexture = targetTexture;
			
			// set object
			GameObject go = GameObject.Find("BakeTextureGameObject");
			// An existing object named BakeTextureGameObject is reused with the new mesh;
			// staticMesh is only ever true in this class, so otherwise a fresh object with a
			// renderer and a filter is built.
			if (go == null)
			{
				if (staticMesh)
				{
					go = new GameObject();
					go.name = "BakeTextureGameObject";
					go.AddComponent("MeshRenderer");
					MeshFilter mf = (MeshFilter)go.AddComponent("MeshFilter");
					mf.mesh = mesh;
				}
			}
			else
			{
              MeshFilter mf = (MeshFilter)go.GetComponent("MeshFilter");
			  mf.mesh = mesh;
			}
			
			// The object goes on the bake layer and takes the caller's material, which the handler
			// prepared in OnBakeBegin.
			go.layer = LayerMask.NameToLayer("BakeTextureLayer");
			go.renderer.material = material;
					    
			Color originalClearColor = renderCamera.backgroundColor;
			renderCamera.backgroundColor = clearColor;
			
			renderCamera.enabled = true;
			enabled = true;
			renderCamera.Render ();
			targetTexture.MarkRestoreExpected ();
			
			if (staticMesh)
			{
				// The render has already happened, so the object can go; Unity removes it at the
				// end of the frame.
				Destroy(go);
			}
			
			renderCamera.backgroundColor = originalClearColor;
		}
	}
	
    /// <summary>
    /// Fills a transparent pixel from an opaque neighbour offset positions ahead of it or behind
    /// it. The flags block a fill right after a fill in the same direction, so one pass grows each
    /// opaque run by one pixel. For example, with alphas [x,1,0,0], index 2 copies index 1 and sets
    /// replacedBack; at index 3, index 2 is now opaque, but the flag blocks the copy and is reset.
    /// </summary>
    void SubstitutePixel(int current, int offset, ref Color[] pixelsList, ref bool replacedBack, ref bool replacedForward)
    {
        if (current + offset < pixelsList.Length)
        {
            if (pixelsList[current].a == 0 && pixelsList[current + offset].a != 0 && replacedForward == false)
            {
                pixelsList[current] = pixelsList[current + offset];
                replacedForward = true;
            }
            else
            {
                replacedForward = false;
            }
        }
        if (current - offset > 0)
        {
            if (pixelsList[current].a == 0 && pixelsList[current - offset].a != 0 && replacedBack == false)
            {
                pixelsList[current] = pixelsList[current - offset];
                replacedBack = true;
            }
            else
            {
                replacedBack = false;
            }
        }
    }
    
    /// <summary>
    /// Runs pad passes along the row-major pixels, transposes to column-major, runs pad passes
    /// again (now along columns), and transposes back, so opaque areas grow by up to pad pixels in
    /// both axes.
    /// </summary>
    void Padding(ref Color[] ioPixels, int iWidth, int iHeight, int pad = 1)
    {
        int width = iWidth;
        int height = iHeight;
        // pOriginal is the caller's array itself, so the final transpose writes the result
        // straight into ioPixels.
        Color[] pOriginal = ioPixels;

        Color[] pTraposed = new Color[pOriginal.Length];

        for (int i = 0; i < pad; i++)
        {
            PerformHPadding(width, height, ref pOriginal);
        }
        TrasposeTexture(width, height, ref pOriginal, ref pTraposed);
        for (int i = 0; i < pad; i++)
        {
            PerformHPadding(width, height, ref pTraposed);
        }
        TrasposeTexture(height, width, ref pTraposed, ref pOriginal);

    }
    
    /// <summary>
    /// Reads the texture's pixels, pads them and writes them back; SetPixels changes only the CPU
    /// copy until Apply is called.
    /// </summary>
    void Padding(ref Texture2D textureToPad, int pad = 1)
    {
        Color[] pixelsList = textureToPad.GetPixels();

        Padding(ref pixelsList, textureToPad.width, textureToPad.height, pad);

        textureToPad.SetPixels(pixelsList);
    }
    
    void PerformHPadding(int w, int h, ref Color[] original)
    {
        bool overWrittenBack = false;
        bool overWrittenForward = false;
        for (int i = 0; i < original.Length; ++i)
        {
            SubstitutePixel(i, 1, ref original, ref overWrittenBack, ref overWrittenForward);
        }
    }
    
    /// <summary>
    /// Writes a w-by-h row-major image column by column, so each column becomes a row. For w=3 and
    /// h=2, the pixel at column 0, row 1 (index 3) moves to index 1. Calling it again with w and h
    /// swapped restores row-major order.
    /// </summary>
    void TrasposeTexture(int w, int h, ref Color[] original, ref Color[] trasposed)
    {
        for (int j = 0; j < w; j++)
        {
            for (int k = 0; k < h; k++)
            {
                trasposed[j * h + k] = original[w * k + j];
            }
        }
    }
	
	// Baking callback
	void OnPostRender ()
	{            
		// Unity calls this during renderCamera.Render while the target is active, so ReadPixels
		// copies from it.
		Texture2D bakedTexture;
		if (alphaChannel)
		{
			bakedTexture = new Texture2D(targetTexture.width, targetTexture.height, TextureFormat.ARGB32, mipmapsSupport);
		}
		else
		{
			bakedTexture = new Texture2D(targetTexture.width, targetTexture.height, TextureFormat.RGB24, mipmapsSupport);
		}

        // With a result texture, the bake is read back without mipmaps or compression and pasted
        // in; the filter mode, readable and compression settings apply only to the other branch,
        // and the callback still receives bakedTexture.
        if (resultTexture != null)
		{
			bakedTexture.ReadPixels(new Rect(0, 0, targetTexture.width, targetTexture.height), 0, 0);
			bakedTexture.Apply(false, false);
			
            // The offset is a fraction of the result size, for example 1024 × 0.5 = 512, and the
            // block of full render size must fit inside the result texture from there.
            int x = (int)(resultTexture.width * mUvShift.x);
            int y = (int)(resultTexture.height * mUvShift.y);
			
			
			resultTexture.SetPixels(x, y, targetTexture.width, targetTexture.height, bakedTexture.GetPixels());
			// Mipmaps of the result texture are recomputed only when the setting asks for them,
			// and the texture stays readable for later pastes.
			resultTexture.Apply(mipmapsSupport, false);
		}
       else
       {
            bakedTexture.filterMode = filterMode;
		
		    bakedTexture.ReadPixels(new Rect(0, 0, targetTexture.width, targetTexture.height), 0, 0);
		    // The CPU copy is kept while compression is pending, and a non-readable result is
		    // released only after Compress.
		    bakedTexture.Apply(mipmapsSupport, !readableTexture && !compressEnabled);
            if (compressEnabled)
            {
                bakedTexture.Compress(false);
                if (!readableTexture)
                {
                    bakedTexture.Apply(false, true);
                }
            }
       }
		
		// Busy is cleared before onBaked, so the callback, and through it the next handler, can
		// start a new bake.
		busy = false;
        renderCamera.enabled = false;
		
		enabled = false;
		
		if (createdTempRenderTexture)
		{
			createdTempRenderTexture = false;
			RenderTexture.ReleaseTemporary(targetTexture);
		}
		if (onBaked != null) { onBaked(bakedTexture); }
	 }

}
