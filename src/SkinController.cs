/*
 * Preloads skin texture sets into the FootballResourceManager cache and applies them to the
 * player. It also assigns mesh presets from a loaded PlayerMeshPresets asset to teammates and
 * opponents. A skin material is applied only if its set is already cached, so PreloadSkins should
 * complete first. Preloading counts outstanding loads and takes one Loading lock per load, then
 * fires the callback and OnSkinPreloadFinished when the count reaches zero. FlushSkinMeshes undoes
 * the mesh assignment and unloads the preset asset.
 */
using FootballManagement;
using RL;
using System;
using UnityEngine;

public class SkinController
{
	private PlayerManager.PlayerCachedData player;
	private PlayerManager.PlayerCachedData teammates;
	private PlayerManager.PlayerCachedData opponents;
	
    public event Action OnSkinPreloadFinished;
    
    private PlayerMeshPresets  meshSet;

	/// <summary>
	/// The goalkeeper arguments are not stored.
	/// </summary>
	public SkinController(PlayerManager.PlayerCachedData player, PlayerManager.PlayerCachedData teammates, PlayerManager.PlayerCachedData opponents, PlayerManager.PlayerCachedData teamGoalkeeper, PlayerManager.PlayerCachedData opponentGoalkeeper)
	{
		this.player = player;
		this.teammates = teammates;
		this.opponents = opponents;

	}
	
    public string CurrentPlayerSkinType { get; private set; }
	
	/// <summary>
	/// Decremented in SkinLoadFinished; the callbacks fire when it drops to zero or below.
	/// </summary>
	private int skinLoadCount = 0;
    
    private Action preloadFinished = null;
    
    private bool preloading = false;

	public void PreloadSkins(Action onPreloadFinished)
	{
        // A call made while a preload is running returns at once, and its callback is dropped
        // rather than queued.
        if (!preloading)
        {
            preloading = true;
            
            this.preloadFinished = onPreloadFinished;

            skinLoadCount = 1;
            
            // skinLoadCount rises only for sets not already cached; it starts at one so a load
            // finishing early cannot fire the callbacks before later skins are requested.
            PreloadSkin("Skin_type1_d");
            PreloadSkin("Skin_type2_d");
            PreloadSkin("Skin_type3_d");
            PreloadSkin("Skin_type4_d");
            PreloadSkin("Skin_goalkeeper_type1_d");

            // If every skin is already cached, no load starts and the callbacks fire here.
            SkinLoadFinished();
        }
	}

	private void PreloadSkin(string skinType)
	{
		var skinSetParams = new SkinTextureSetLoaderParam();
		skinSetParams.skinType   = skinType;
		// The shader comes from the player's first skin renderer, so configs must not be empty.
		skinSetParams.skinShader = player.configs[0].skinRenderer.sharedMaterial.shader;
		
		if (!FootballResourceManager.Instance.Contains(skinSetParams))
		{
            Loading.Lock();
            
            skinLoadCount += 1;
			FootballResourceManager.Instance.Create(skinSetParams, OnSkinLoaded);
		}
	}

	private void OnSkinLoaded(BaseResourceParams baseParam)
	{
        // Releases the Loading lock that PreloadSkin took for this load.
        Loading.Unlock();
        SkinLoadFinished();
    }

    private void SkinLoadFinished()
    {
        // Pre-decrement: when nothing needed loading, the final guard call in PreloadSkins takes
        // the count from 1 to 0.
        if (--skinLoadCount <= 0)
		{
			if (preloadFinished != null)
			{
				preloadFinished();
			}

            if (OnSkinPreloadFinished != null)
            {
                OnSkinPreloadFinished();
            }
            
            // Cleared only after both callbacks run, so a PreloadSkins call made from inside them
            // is ignored.
            preloading = false;
        }
    }
	
	public void SetPlayerSkin(string skinType)
	{
        for (int j = 0; j < player.configs.Length; j++)
        {
            SetSkinTo(player.configs[j], skinType);
        	
	        SetSkinTo(player.configs[j], skinType);
        }
	}
	
	private void SetSkinConfig(PlayerConfiguration[] iConf, string iRandomSkinType)
	{
		for (int i = 0; i < iConf.Length; i++)
		{
			SetSkinTo(iConf[i], iRandomSkinType);
		}
	}
	
	/// <summary>
	/// The lookup params carry only skinType. If no matching set is cached, nothing is applied and
	/// CurrentPlayerSkinType keeps its old value; otherwise the first match from Get is used.
	/// </summary>
	private void SetSkinTo(PlayerConfiguration playerConfig, string skinType)
	{
		var skinParams = new SkinTextureSetLoaderParam();
		skinParams.skinType = skinType;

		if (FootballResourceManager.Instance.Contains(skinParams))
		{
			CurrentPlayerSkinType = skinType;

			var set = (SkinTextureSetLoader.SkinTextureSet) FootballResourceManager.Instance.Get(skinParams, ResourceManager.SelectOptions.All)[0];
        	playerConfig.SetSkin(set.material);
		}
	}
	
	public void SetTeammatesSkin()
	{
		// Teammates use preset bounds 0 and 1, and opponents use 2 and 3, both through GetPreset.
		SetPlayerSkin(teammates.configs, 0, 1);
	}
	
	public void SetOpponentsSkin()
	{
		SetPlayerSkin(opponents.configs, 2, 3);
	}
	
	
	private void SetSkinTo(PlayerConfiguration playerConfig, MeshPresetNoSkin presetNoSkin)
	{
		playerConfig.SetSkinMesh(presetNoSkin.ToArray(), presetNoSkin.ToArrayNoSkin());
	}
	
	private void SetPlayerSkin(PlayerConfiguration[] iConfigs, int minIndex, int maxIndex)
	{
        // The asset is loaded on every call. If it is missing, no configuration changes.
        meshSet = ResourceLoader.Instance.Load<PlayerMeshPresets>("Players/PlayerMeshPresets");
        
        if (meshSet != null)
        {
            for (int i = 0; i < iConfigs.Length; i++)
            {
                // A preset is fetched separately for each configuration.
                var meshPreset = meshSet.GetPreset<MeshPresetNoSkin>(minIndex, maxIndex);
                
                SetSkinTo(iConfigs[i], meshPreset);
            }
        }
	}
	
	private string GetRandomGoalkeeperSkinType()
	{
		return "Skin_goalkeeper_type1_d";
	}
	
	private void UnsetSkinMesh(PlayerConfiguration[] playerConfings)
	{
		for (int i = 0; i < playerConfings.Length; i++)
		{
			playerConfings[i].UnsetSkinMesh();
		}
	}
	
	/// <summary>
	/// Only teammates and opponents are reset; the player's configurations are left as they are.
	/// The cached reference is dropped before the asset is unloaded by name.
	/// </summary>
	public void FlushSkinMeshes()
	{
		UnsetSkinMesh(teammates.configs);
		UnsetSkinMesh(opponents.configs);
        
        meshSet = null;
        ResourceLoader.Instance.UnloadByName("Players/PlayerMeshPresets", typeof(PlayerMeshPresets));
	}
}
