/*
 * Builds a shoe material from a consumable's data or from default colors and applies it to every
 * configuration of one player. Each request locks Loading and raises pendingLock. The completion
 * handler applies the material, releases both and raises OnPlayerShoesChanged with whether the
 * texture set was already cached. IsLoading reports whether any request is outstanding.
 */
using FootballManagement;
using System;
using RL;
using UnityEngine;

public class ShoesController
{
	public event Action<bool> OnPlayerShoesChanged;

	private PlayerManager.PlayerCachedData				player;
	
	private bool							playerShoesRecycled = false;
	
    private int								pendingLock = 0;

	/// <summary>
	/// Only the player is stored; the other cached-data arguments are not kept.
	/// </summary>
	public ShoesController(PlayerManager.PlayerCachedData player,
                           PlayerManager.PlayerCachedData teammates,
	                       PlayerManager.PlayerCachedData opponents,
	                       PlayerManager.PlayerCachedData teamGoalkeeper,
	                       PlayerManager.PlayerCachedData opponentGoalkeeper)
	{
		this.player = player;
	}
	
	public void SetPlayerShoes(ConsumableData shoesData)
	{
		// These starting values are overwritten by ConvertTeamToRawData, which assigns all five
		// outputs.
		string maskName = ShoesUtils.GetMaskFromShoesStyle(SoccerShoesStyle.Model1);
		string normalName = ShoesUtils.GetMaskFromShoesStyle(SoccerShoesStyle.Model1);
		Color color0 = Color.black;
		Color color1 = Color.black;
		Color color2 = Color.black;
		
		ShoesUtils.ConvertTeamToRawData(shoesData, ref maskName, ref normalName, ref color0, ref color1, ref color2);
		
		SetPlayerShoes(maskName, normalName, color0, color1, color2);
	}
	public void SetPlayerDefaultShoes()
	{
		string maskName = ShoesUtils.GetMaskFromShoesStyle(SoccerShoesStyle.Model1);
		string normalName = ShoesUtils.GetMaskFromShoesStyle(SoccerShoesStyle.Model1);
		Color color0 = Color.black;
		Color color1 = Color.black;
		Color color2 = Color.black;
		
		// GetDefaultShoes writes only the rgb of color0 and color1. color2 therefore stays black,
		// and both colors keep Color.black's alpha of 1.
		ShoesUtils.GetDefaultShoes(ref maskName, ref normalName, ref color0, ref color1, ref color2);
		
		SetPlayerShoes(maskName, normalName, color0, color1, color2);
	}
	public void SetPlayerShoes(string maskName, string normalName, Color color0, Color color1, Color color2)
	{
		var shoesParam = new ShirtTextureLoaderParam(14);
		// The shader comes from the first configuration's shoes renderer, so configs must not be
		// empty.
		shoesParam.shirtShader 		= player.configs[0].shoesRenderer.sharedMaterial.shader;
		shoesParam.maskName			= maskName;
		shoesParam.normalTanName	= normalName;
		shoesParam.normalObjName	= "shoe_n";
		shoesParam.lookupName		= "shoes_lookup";
		shoesParam.color0			= color0;
		shoesParam.color1			= color1;
		shoesParam.color2			= color2;
        
        Loading.Lock();
        pendingLock++;
        
		// A cached set completes synchronously inside this call with playerShoesRecycled true.
		// Otherwise the handler runs when Create finishes.
		if (!FootballResourceManager.Instance.Contains(shoesParam))
		{
			playerShoesRecycled = false;
			FootballResourceManager.Instance.Create(shoesParam, OnPlayerShoesLoadComplete);
		}
		else
		{
			playerShoesRecycled = true;
			OnPlayerShoesLoadComplete(shoesParam);
		}
	}
	
	void OnPlayerShoesLoadComplete(BaseResourceParams baseParams)
	{
		// GetLatest fetches the set for these params, whether it was just created or already
		// cached.
		var set = (ShirtTextureLoader.ShirtTextureSet) FootballResourceManager.Instance.GetLatest(baseParams);
        
        for (int i = 0; i < player.configs.Length; i++)
        {
	        player.configs[i].SetShoes(set.material);
        }
        
        // Balances the Lock and the increment made in SetPlayerShoes.
        pendingLock--;
        Loading.Unlock();
        
        if (OnPlayerShoesChanged != null)
            OnPlayerShoesChanged(playerShoesRecycled);
    }

    public bool IsLoading
    {
        get { return pendingLock > 0; }
    }
}
