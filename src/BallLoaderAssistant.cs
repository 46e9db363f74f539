/*
 * Loads ball texture sets through FootballResourceManager and applies a chosen set's material to
 * three ball objects: the match ball, the trick ball and the tackle QTE ball. One lazily created
 * instance builds each request from a ball type plus the shader taken from the match ball. Load
 * starts an asynchronous create only when no matching resource exists and no matching request is
 * pending, and it holds a Loading lock until loadBallComplete releases it and raises
 * OnLoadBallComplete. SelectBall and SelectLatestBall refresh the cached components first, then
 * look up a texture set and assign its material to each ball that has both a renderer and a
 * shading component. The shader field is set by Init or by a select call, so Init should run
 * before Load or IsLoaded for their requests to carry a shader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BallLoaderAssistant
{
	/// <summary>
	/// Result of Load; Load returns NoError, AlreadyProcessing or AlreadyLoaded, and no method here
	/// returns NotLoaded.
	/// </summary>
	public enum BallLoaderError { NoError, AlreadyProcessing, AlreadyLoaded, NotLoaded };
	/// <summary>
	/// Raised from loadBallComplete with the finished request's parameters, after the pending entry
	/// is removed and the loading lock is released.
	/// </summary>
	public event Action<BallTextureSetLoaderParam> OnLoadBallComplete;

	/// <summary>
	/// Resource type passed to GetAllParams, GetLatest and Flush so that those calls cover every
	/// ball texture set at once.
	/// </summary>
	private const int BALL_RESOURCE_TYPE = 19;

	//--------------------------------------
	// READ ONLY
	//--------------------------------------
	public static BallLoaderAssistant Instance
	{
		get
		{
			// Created on first access; the private constructor makes this property the only way to
			// get an instance.
			if( instance == null )
			{
				instance = new BallLoaderAssistant();
			}
			return instance;
		}
	}
	//-----
	public bool IsLoading
	{
		get
		{
			// True while any request started by Load is still waiting for its completion callback.
			return this.pendingLoading.Count > 0;
		}
	}
	//--------------------------------------
	// PUBLIC METHODS
	//--------------------------------------
	public void Init()
	{
		// UPDATE BALL SHADERS AND SHADING COMPONENTS
		UpdateBallRendererAndShadingComponents();
	}
	//-----
	private void UpdateBallRendererAndShadingComponents()
	{
		// UPDATE BALL SHADERS AND SHADING COMPONENTS
		GameObject go = MatchResourcesManager.Instance.GetObjectByID("Ball");
		// Each lookup is optional: a missing object leaves the previously cached shader, renderer
		// and shading unchanged.
		if(go != null)
		{
			// The shader comes from the shared material, so every ball request built afterwards
			// carries the match ball's shader.
			shader = go.renderer.sharedMaterial.shader;
			matchBallRenderer = go.GetComponent<MeshRenderer>();
			matchBallShading = go.GetComponent<MeshShading>();
			// The object goes back to the resources manager once its components are cached; only
			// the component references are kept.
			MatchResourcesManager.Instance.ReleaseObject(go);
		}

		go = MatchResourcesManager.Instance.GetObjectByID("BallTrick");
		if(go != null)
		{
			trickBallRenderer = FindTools.GetComponentInChildrenEvenIfInactive<MeshRenderer>(go.transform);
			trickBallShading = FindTools.GetComponentInChildrenEvenIfInactive<MeshShading>(go.transform);
			MatchResourcesManager.Instance.ReleaseObject(go);
		}

		go = MatchResourcesManager.Instance.GetObjectByID("BallTackleQTE");
		if(go != null)
		{
			// Takes the first renderer and shading component found among the children, inactive
			// ones included; indexing [0] throws if none exist.
			tackleBallRenderer = go.GetComponentsInChildren<MeshRenderer>(true)[0];
			tackleBallShading = go.GetComponentsInChildren<MeshShading>(true)[0];
			MatchResourcesManager.Instance.ReleaseObject(go);
		}
	}
	//-----
	public BallLoaderAssistant.BallLoaderError Load( string ballType )
	{
		BallTextureSetLoaderParam param = new BallTextureSetLoaderParam();
		param.ballType = ballType;
		param.ballShader = shader;

		// A count above zero means a set for this type and shader already exists. Example: calling
		// Load("x") twice before the first create completes returns NoError and then
		// AlreadyProcessing.
		if( FootballResourceManager.Instance.ResourceCount(param) <= 0 )
		{
			if( IsLoadingPending(param) == false)
			{
				// The entry is added before Create, so a callback that fires during Create still
				// finds it to remove. The lock taken next is released by the Unlock in
				// loadBallComplete.
				this.pendingLoading.Add(param);
				Loading.Lock();
				FootballResourceManager.Instance.Create( param, loadBallComplete );
				return BallLoaderAssistant.BallLoaderError.NoError;
			}
			else
			{
				return BallLoaderAssistant.BallLoaderError.AlreadyProcessing;
			}
		}
		else
		{
			return BallLoaderAssistant.BallLoaderError.AlreadyLoaded;
		}
	}
	//-----
	public bool IsLoaded(string ballType)
	{
		// Builds the same request as Load, so the answer depends on the shader cached by Init or
		// by the last select call.
		BallTextureSetLoaderParam param = new BallTextureSetLoaderParam();
		param.ballType = ballType;
		param.ballShader = shader;
		int count = FootballResourceManager.Instance.ResourceCount(param);
		return (count > 0);
	}
	//-----
	public string[] GetLoadedBalls()
	{
		List<string> loadedBallsList = new List<string>();
		List<BaseResourceParams> params_list = new List<BaseResourceParams>();

		// Every parameter returned for the ball type is cast to BallTextureSetLoaderParam in the
		// loop below, and its ballType is copied as returned.
		BaseResourceParams[] paramArray = FootballResourceManager.Instance.GetAllParams(BALL_RESOURCE_TYPE, ResourceManager.SelectOptions.All);
		params_list.AddRange(paramArray);

		for(int i = 0; i < params_list.Count; ++i)
		{
			BallTextureSetLoaderParam param = (BallTextureSetLoaderParam)params_list[i];
			loadedBallsList.Add(param.ballType);
		}


		return loadedBallsList.ToArray();
	}
	//-----
	public void SelectBall(string ballType)
	{
		// Refreshes the shader and components before the request is built, so the lookup uses the
		// current match ball shader.
		UpdateBallRendererAndShadingComponents();

		BallTextureSetLoaderParam param = new BallTextureSetLoaderParam();
		param.ballType = ballType;
		param.ballShader = shader;
		// Looks up the latest set matching this type and shader; a null result only logs a message
		// and leaves every material as it was.
		BallTextureSetLoader.BallTextureSet textureSet = (BallTextureSetLoader.BallTextureSet)FootballResourceManager.Instance.GetLatest(param);

		if(textureSet != null)
		{
			// The same material goes to the renderer and to the shading component, so both work on
			// one instance.
			if(matchBallRenderer != null && matchBallShading != null)
			{
				matchBallRenderer.material = textureSet.material;
				matchBallShading.SetMaterialInstance(textureSet.material);
			}

			if(trickBallRenderer != null && trickBallShading != null)
			{
				trickBallRenderer.material = textureSet.material;
				trickBallShading.SetMaterialInstance(textureSet.material);
			}

			if(tackleBallRenderer != null && tackleBallShading != null)
			{
				tackleBallRenderer.material = textureSet.material;
				tackleBallShading.SetMaterialInstance(textureSet.material);
			}
		}
		else
		{
			Debug.Log("# CRASH LOG #  SelectBall(string): textureSet not found, fuckin' null!");
		}
	}
	//-----
	public void SelectLatestBall()
	{
		UpdateBallRendererAndShadingComponents();

		// Unlike SelectBall, this ignores the ball type and takes the latest set of the whole ball
		// resource type.
		BallTextureSetLoader.BallTextureSet textureSet = (BallTextureSetLoader.BallTextureSet)FootballResourceManager.Instance.GetLatest(BALL_RESOURCE_TYPE);

		if(textureSet != null)
		{
			if(matchBallRenderer != null && matchBallShading != null)
			{
				matchBallRenderer.material = textureSet.material;
				matchBallShading.SetMaterialInstance(textureSet.material);
			}

			if(trickBallRenderer != null && trickBallShading != null)
			{
				trickBallRenderer.material = textureSet.material;
				trickBallShading.SetMaterialInstance(textureSet.material);
			}

			if(tackleBallRenderer != null && tackleBallShading != null)
			{
				tackleBallRenderer.material = textureSet.material;
				tackleBallShading.SetMaterialInstance(textureSet.material);
			}
		}
		else
		{
			Debug.Log("# CRASH LOG #  SelectLatestBall(): textureSet not found, fuckin' null!");
		}

	}
	//-----
	public void FlushLoadedBalls()
	{
		// Drops all ball texture sets held by the resource manager; entries in pendingLoading are
		// left untouched.
		FootballResourceManager.Instance.Flush(BALL_RESOURCE_TYPE, null);
	}
	//--------------------------------------
	// PRIVATE AND PROTECTED METHODS
	//--------------------------------------
	private void loadBallComplete(BaseResourceParams baseLoadParams)
	{
		// Cast back because the resource manager reports completion with the base parameter class.
		BallTextureSetLoaderParam loadParams = (BallTextureSetLoaderParam)baseLoadParams;
		// List.Remove matches by the list's equality, so the entry is removed only if the returned
		// parameter equals the stored one.
		this.pendingLoading.Remove(loadParams);
		Loading.Unlock();

		if( this.OnLoadBallComplete != null )
		{
			this.OnLoadBallComplete(loadParams);
		}
	}
	//-----
	private bool IsLoadingPending(BallTextureSetLoaderParam loadParams)
	{
		bool isLoading = false;

		for( int i = 0; i < this.pendingLoading.Count; ++i )
		{
			// Compares by unique id, so two separately built requests for the same ball type and
			// shader count as one request.
			if( this.pendingLoading[i].GetUniqueId() == loadParams.GetUniqueId() )
			{
				isLoading = true;
				break;
			}
		}

		return isLoading;
	}
	//--------------------------------------
	// PRIVATE AND PROTECTED MEMBERS
	//--------------------------------------
	static private BallLoaderAssistant instance;

	private BallLoaderAssistant() {}

	/// <summary>
	/// Taken from the match ball's shared material; stays null until a Ball object has been found.
	/// </summary>
	private Shader shader;

	// TACKLE
	private MeshRenderer tackleBallRenderer;
	private MeshShading tackleBallShading;

	// TRICK
	private MeshRenderer trickBallRenderer;
	private MeshShading trickBallShading;

	// MATCH
	private MeshRenderer matchBallRenderer;
	private MeshShading matchBallShading;

	/// <summary>
	/// Requests started by Load and not yet completed; IsLoading reads whether this list is empty.
	/// </summary>
	private List<BallTextureSetLoaderParam> pendingLoading = new List<BallTextureSetLoaderParam>();
}
