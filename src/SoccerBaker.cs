/*
 * Queues bake requests and runs at most one per frame: each request's setting id picks a
 * BakingSetting and its handler, the handler prepares the setting, and then either the name baker
 * (for settings with text meshes) or the texture baker renders it. Both bakers finish inside the
 * camera render and call back OnBakeComplete, which runs the handler's post-processing and then
 * the caller's callback. One persistent instance is reachable through Instance. Update is switched
 * on by Bake and switches itself off once the queue is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoccerBaker : MonoBehaviour 
{
	[SerializeField]
	public BakingSetting[]						bakingSettings;
	
	public Texture[]							mask;
	public Texture[]							normals;
	public Texture								ShirtObjectSpaceNormal;
	public Texture								ShoesObjectSpaceNormal;
	public Texture								LookupTexture;
	
	private Queue<BakeRequest>					bakeReqQueue = new Queue<BakeRequest>();
	private BakeRequest							currentBakeRequest = null;
	
	private Dictionary<string, BakingHandler>	bakingHandlers;

    private TextureBaker textureBaker;
    private SoccerNameBaker nameBaker;

	void Awake ()
	{
		// avoid multiple Baker
		if (instance != null)
		{
			// A later copy destroys its own GameObject, and the first instance keeps its queue.
			Destroy(gameObject);
			return;
		}
		// Both bakers are taken from this GameObject, so they share its Camera, and each enables
		// itself only while baking so that only its OnPostRender runs.
		textureBaker = gameObject.GetComponent<TextureBaker>();
		nameBaker = gameObject.GetComponent<SoccerNameBaker>();
		// Handlers are keyed by setting id, so a setting with no entry makes ProcessQueue throw
		// KeyNotFoundException.
		bakingHandlers = StaticConf.Baking.GetBakingHandlers();
        DontDestroyOnLoad(gameObject);
        instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		// Update stays off until Bake enqueues a request.
		enabled = false;
	}
	
	/// <summary>
	/// A linear search returns the first setting with a matching id, or null when none matches, and
	/// the callers' .id access then throws.
	/// </summary>
	BakingSetting GetBakingSettingById(string id)
	{
		for(int i = 0; i < bakingSettings.Length; i++)
		{
			if (id == bakingSettings[i].id)
			{
                return bakingSettings[i];
			}
		}
		return null;
	}

	// Update is called once per frame
	void Update () 
	{
		ProcessQueue();
	}
	
	/// <summary>
	/// Requests are processed in the order they are enqueued, and param.settingId must match a
	/// BakingSetting id.
	/// </summary>
	public void Bake(BakeParams param, System.Action<BakeParams,Texture2D> bakeComplete)
	{
		BakeRequest bakingRequest = new BakeRequest();
		bakingRequest.bakeParams = param;
		bakingRequest.bakeComplete = bakeComplete;
		
		bakeReqQueue.Enqueue(bakingRequest);
		enabled = true;
	}
	
	void ProcessQueue()
	{
		if (bakeReqQueue.Count > 0 && !textureBaker.Busy)
		{
			BakeRequest bakingRequest = bakeReqQueue.Dequeue();
			// This is kept for OnBakeComplete, which receives only the texture; the bake ends
			// inside the baker call below, so it still refers to this request when the callback
			// fires.
			currentBakeRequest = bakingRequest;
			
			BakingSetting currentSetting = GetBakingSettingById(bakingRequest.bakeParams.settingId);
			BakingHandler handler = bakingHandlers[currentSetting.id];
			// This runs before the baker reads the setting, so what the handler writes (clear
			// colour, result texture, material properties) takes effect in this bake.
			handler.OnBakeBegin(mask, normals, currentSetting, bakingRequest.bakeParams);
			
			// RGBA32 asks for an ARGB32 read-back texture, and RGB24 drops the alpha channel.
			bool alpha = (currentSetting.format == BakingSetting.TexFormat.RGBA32)? true : false;
			// Settings with text meshes go to the name baker, and all others render bakeMesh with
			// bakeMaterial.
			if (currentSetting.textMeshes.Length > 0)
			{
				// Without an assigned render texture, the baker allocates a temporary one of the
				// configured width, height and depth and releases it after reading back.
				if (currentSetting.renderTexture == null)
				{
					nameBaker.BakeTexture(currentSetting.textMeshes,
						currentSetting.renderTextureWidth,
						currentSetting.renderTextureHeight,
						currentSetting.renderTextureDepth,
						alpha,
						currentSetting.calculateMipmaps,
						currentSetting.readableTexture,
						currentSetting.clearColor,						
						OnBakeComplete);					
				}
				else
				{	
					nameBaker.BakeTexture(currentSetting.textMeshes,
						currentSetting.renderTexture,
						alpha,
						currentSetting.calculateMipmaps,
						currentSetting.readableTexture,
						currentSetting.clearColor,
						OnBakeComplete);					
				}
			}
			else
			{
				if (currentSetting.renderTexture == null)
				{
					textureBaker.BakeTexture(currentSetting.bakeMesh,
						currentSetting.bakeMaterial,
						currentSetting.uvShift,
						currentSetting.renderTextureWidth,
						currentSetting.renderTextureHeight,
						currentSetting.renderTextureDepth,
						alpha,
						currentSetting.calculateMipmaps,
						currentSetting.readableTexture,
						currentSetting.clearColor,
						currentSetting.filterModeRenderTexture,
						currentSetting.filterModeFinalTexture,
						currentSetting.resultTexture,
						OnBakeComplete);					
				}
				else
				{	
					textureBaker.BakeTexture(currentSetting.bakeMesh,
						currentSetting.bakeMaterial,
						currentSetting.renderTexture,
						currentSetting.uvShift,
						alpha,
						currentSetting.calculateMipmaps,
						currentSetting.readableTexture,
						currentSetting.clearColor,
						currentSetting.filterModeFinalTexture,
						currentSetting.resultTexture,
						OnBakeComplete);	
				}
			}			
		}
		else
		{
			// An empty queue disables Update until the next Bake call re-enables it; a busy baker
			// keeps it polling.
			enabled = bakeReqQueue.Count > 0;
		}
	}
	
    void OnBakeComplete(Texture2D texture)
    {
        BakingSetting currentSetting = GetBakingSettingById(currentBakeRequest.bakeParams.settingId);
        BakingHandler handler = bakingHandlers[currentSetting.id];
        // Handler post-processing (compression, file writes, cleanup) runs before the caller sees
        // the texture.
        handler.OnBakeComplete(currentSetting, currentBakeRequest.bakeParams, texture);
        if (currentBakeRequest.bakeComplete != null)
        {
            currentBakeRequest.bakeComplete(currentBakeRequest.bakeParams, texture);
        }
    }
	
	public Texture2D GetNormalTexture(int index)
	{
		// This returns null when the entry is not a Texture2D, and an index outside the array
		// throws.
		return normals[index] as Texture2D;
	}
	
	public Texture2D GetMaskTexture(int index)
	{
		return mask[index] as Texture2D;
	}
	
	public Texture2D GetShirtObjectSpaceNormal()
	{
		return ShirtObjectSpaceNormal as Texture2D;
	}
	
	public Texture2D GetShoesObjectSpaceNormal()
	{
		return ShoesObjectSpaceNormal as Texture2D;
	}
	
	public Texture2D GetLookupTexture()
	{
		return LookupTexture as Texture2D;
	}

    static SoccerBaker instance = null;

	public static SoccerBaker Instance
	{
		get { return instance; }
	}
	
	/// <summary>
	/// Pairs the parameters with the caller's callback, which may be null.
	/// </summary>
	private class BakeRequest
	{
		public BakeParams bakeParams;
		public System.Action<BakeParams, Texture2D> bakeComplete;
	}
}
