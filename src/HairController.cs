/*
 * Loads the hair presets resource and applies hair meshes, materials and colours to the cached
 * player groups. PreloadHair takes a Loading lock and either starts an asynchronous create or,
 * when the resource already exists, calls OnHairLoadComplete at once. OnHairLoadComplete stores
 * the presets, runs the callbacks and releases the lock. The setter methods read hairPresets, so a
 * preload must have completed before they are called.
 */
using System;
using UnityEngine;
using RL;


public class HairController
{
	public event Action OnHairPreloadFinished;

	public HairController( PlayerManager.PlayerCachedData player, 
						   PlayerManager.PlayerCachedData teammates, 
						   PlayerManager.PlayerCachedData opponents,
						   PlayerManager.PlayerCachedData teamGoalkeeper,
						   PlayerManager.PlayerCachedData opponentGoalkeeper )
	{
		this.player = player;
		this.teammates = teammates;
		this.opponents = opponents;
		this.teamGoalkeeper = teamGoalkeeper;
		this.opponentGoalkeeper = opponentGoalkeeper;
	}

	// PRELOAD ALL PLAYER'S HAIR PIECES
	public void PreloadHair( Action onPreloadFinished )
	{
		// While a create is in flight, further calls are ignored, and so are the callbacks they
		// pass.
		if( loading == false )
		{
			HairSetLoaderParam hairParams = new HairSetLoaderParam();
			Loading.Lock();
			preloadFinished = onPreloadFinished;
			if( FootballResourceManager.Instance.Contains(hairParams) == false )
			{
				loading = true;
				FootballResourceManager.Instance.Create( hairParams, OnHairLoadComplete );
			}
			else
			{
				// For an existing resource the completion runs synchronously, so the callbacks
				// fire before PreloadHair returns.
				OnHairLoadComplete( hairParams );
			}
		}
	}

	private void OnHairLoadComplete( BaseResourceParams baseParam )
	{
		// Keeps the first instance the manager returns for these parameters.
		this.hairPresets = (PlayerHairPresets)FootballResourceManager.Instance.Get( baseParam, ResourceManager.SelectOptions.All )[0];
		loading = false;

		if( this.preloadFinished != null )
			this.preloadFinished();

		if( OnHairPreloadFinished != null )
			OnHairPreloadFinished();
		
		// Unlock comes after both callbacks, so they still run while the loading lock is held.
		Loading.Unlock();
	}

	public void SetPlayerHair( string hairId )
	{
		this.SetPlayerHair(hairId, Color.white);
	}

	/// <summary>
	/// Applies one preset, chosen by id, to every configuration of the player; the one-argument
	/// overload passes white as the colour.
	/// </summary>
	public void SetPlayerHair( string hairId, Color hairColor )
	{
		HairPreset preset = hairPresets.GetPresetById<HairPreset>( hairId );
		for( int i = 0; i < player.configs.Length; ++i )
		{
			SetHairTo(player.configs[i], preset, hairColor);
		}
	}

	public void SetTeammatesHair()
	{
		SetPlayerHair(teammates.configs, PlayerMeshPresets.SelectMode.SequentialMode);
		SetPlayerHair(teamGoalkeeper.configs, PlayerMeshPresets.SelectMode.RandomMode);
	}

	public void SetOpponentsHair()
	{
		SetPlayerHair(opponents.configs, PlayerMeshPresets.SelectMode.SequentialMode);
		SetPlayerHair(opponentGoalkeeper.configs, PlayerMeshPresets.SelectMode.RandomMode);
	}
	
	void SetPlayerHair( PlayerConfiguration[] iConfigs, PlayerMeshPresets.SelectMode mode )
	{
		for( int i = 0; i < iConfigs.Length; ++i )
		{
			// A preset is chosen for each configuration, sequentially for field players and at
			// random for goalkeepers, and each one gets black hair.
			HairPreset preset = hairPresets.GetPreset<HairPreset>(mode);
			Color hairColor = Color.black;
			SetHairTo(iConfigs[i], preset, hairColor);
		}
	}
	
	void SetHairTo( PlayerConfiguration playerConf, HairPreset hairPreset, Color hairColor)
	{
		playerConf.SetHairMesh( hairPreset.ToArray(), 0 );
		// Writes the texture onto the preset's material object, so every configuration given this
		// preset shares it.
		hairPreset.material.mainTexture = hairPreset.texture;
		playerConf.SetHair(hairPreset.material, hairColor);
	}
	
	// VARIABLES ------------------------
		
	PlayerManager.PlayerCachedData player;
	PlayerManager.PlayerCachedData teammates;
	PlayerManager.PlayerCachedData opponents;
	PlayerManager.PlayerCachedData teamGoalkeeper;
	PlayerManager.PlayerCachedData opponentGoalkeeper;
	
	PlayerHairPresets hairPresets;
	System.Action preloadFinished;
	bool loading;
}
