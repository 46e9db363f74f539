/*
 * Builds and applies shirt materials for the local player, teammates, opponents and goalkeepers by
 * sending texture-bake requests to FootballResourceManager and applying the baked material when
 * each load completes. Every request either derives mask, normal and colours from a team's shirt
 * data or takes them raw, then goes through one of three Create methods that reuse a cached
 * resource or start a bake. Each started request calls Loading.Lock and bumps pendingLock, and its
 * completion handler undoes both, so IsLoading reports outstanding work. Resource type numbers key
 * the baked results: 10 and 11 for club and national player shirts, 12 for team and 13 for
 * opponent shirts.
 */
using UnityEngine;

public class ShirtController
{
	public enum SetShirtOpt
	{
		None,
		IgnoreIfTeamShirtIsAlreadyEquipped,
		AutoEquipOnlyIfPoolIsEqualToCurrent,
		NoAutoEquip
	}

	public enum TeamPool
	{
		Club,
		National
	}

	public event System.Action<bool> OnPlayerShirtChanged;
	public event System.Action<bool> OnTeamShirtChanged;
	public event System.Action<bool> OnOpponentShirtChanged;
	public event System.Action OnUniformPreloadFinished;

	/// <summary>
	/// Cached player groups; the Create methods read the first config's renderer shader, so each
	/// group is expected to hold at least one config.
	/// </summary>
	private PlayerManager.PlayerCachedData player;
	private	PlayerManager.PlayerCachedData teammates;
	private	PlayerManager.PlayerCachedData opponents;
	private	PlayerManager.PlayerCachedData teamGoalkeeper;
	private	PlayerManager.PlayerCachedData opponentGoalkeeper;

	/// <summary>
	/// -1 means no team-based shirt is set, either before any call, after a raw-colour setter or
	/// after a flush.
	/// </summary>
	private int playerCurrentShirtIndex = -1;
	private int teamCurrentShirtIndex = -1;
	private int opponentCurrentShirtIndex = -1;

	private string[] playerCurrentShirtTags;
	private string[] teamCurrentShirtTags;
	private string[] opponentCurrentShirtTags;

	private FootballManagement.Team playerCurrentShirtTeam;
	private FootballManagement.Team teamCurrentShirtTeam;
	private FootballManagement.Team opponentCurrentShirtTeam;

	private bool playerShirtRecycled;
	private bool teamShirtRecycled;
	private bool opponentShirtRecycled;

	/// <summary>
	/// Equipped is what was last applied to the player; ToEquip is the latest request allowed to
	/// equip, compared by unique id on completion so older or NoAutoEquip loads are not applied.
	/// </summary>
	private ShirtTextureLoaderParam playerEquippedShirtParam;
	private ShirtTextureLoaderParam playerToEquipShirtParam;

	/// <summary>
	/// Count of Loading.Lock calls made here and not yet matched by Unlock; read by IsLoading.
	/// </summary>
	private int pendingLock;
	/// <summary>
	/// Uniform loads started by the current Preload call; reaching zero in OnUniformLoaded ends the
	/// preload.
	/// </summary>
	private int uniformLoadCount;
	private System.Action preloadFinished;
	private bool preloading;

	public ShirtController(PlayerManager.PlayerCachedData player, PlayerManager.PlayerCachedData teammates, PlayerManager.PlayerCachedData opponents, PlayerManager.PlayerCachedData teamGoalkeeper, PlayerManager.PlayerCachedData opponentGoalkeeper)
	{
		this.player = player;
		this.teammates = teammates;
		this.opponents = opponents;
		this.teamGoalkeeper = teamGoalkeeper;
		this.opponentGoalkeeper = opponentGoalkeeper;
	}

	/// <summary>
	/// Calls made while a preload is running are ignored, including their callback; preloading is
	/// cleared only in UniformPreloadFinished.
	/// </summary>
	public void Preload(System.Action onPreloadFinished)
	{
		if (!preloading)
		{
			preloading = true;
			preloadFinished = onPreloadFinished;

			uniformLoadCount = 0;
			// If the uniform is already cached, PreloadUniform starts no load and OnUniformLoaded
			// never runs, so the finish callbacks are invoked here directly.
			PreloadUniform("Atlas_gol_team_d", "Atlas_gol_team_n", "atlas_lookup", player.configs[0].bodyRenderer.sharedMaterial.shader);
			if (uniformLoadCount == 0 && preloading)
			{
				UniformPreloadFinished();
			}
		}
	}

	/// <summary>
	/// Starts a bake only when the uniform set is not cached, taking a loading lock that
	/// OnUniformLoaded releases.
	/// </summary>
	private void PreloadUniform(string uniformType, string tsNormal, string lookupLight, Shader shader)
	{
		UniformTextureSetLoaderParam uniformParam = new UniformTextureSetLoaderParam();
		uniformParam.uniformType = uniformType;
		uniformParam.uniformTSNormal = tsNormal;
		uniformParam.uniformLookupLight = lookupLight;
		uniformParam.uniformShader = shader;
		
		if (!FootballResourceManager.Instance.Contains(uniformParam))
		{
			Loading.Lock();
			pendingLock++;
			uniformLoadCount++;

			FootballResourceManager.Instance.Create(uniformParam, OnUniformLoaded);
		}
	}

	private void OnUniformLoaded(BaseResourceParams baseParam)
	{
		pendingLock--;
		Loading.Unlock();
		uniformLoadCount--;
		if (uniformLoadCount <= 0)
		{
			UniformPreloadFinished();
		}
	}

	/// <summary>
	/// Runs the Preload callback before the event, then clears the flag so a later Preload call can
	/// start again.
	/// </summary>
	private void UniformPreloadFinished()
	{
		if (preloadFinished != null)
		{
			preloadFinished();
		}

		if (OnUniformPreloadFinished != null)
		{
			OnUniformPreloadFinished();
		}

		preloading = false;
	}

	public int PlayerCurrentShirtIndex { get { return playerCurrentShirtIndex; } }
	public int TeamCurrentShirtIndex { get { return teamCurrentShirtIndex; } }
	public int OpponentCurrentShirtIndex { get { return opponentCurrentShirtIndex; } }

	public FootballManagement.Team PlayerCurrentShirtTeam { get { return playerCurrentShirtTeam; } }
	public FootballManagement.Team TeamCurrentShirtTeam { get { return teamCurrentShirtTeam; } }
	public FootballManagement.Team OpponentCurrentShirtTeam { get { return opponentCurrentShirtTeam; } }

	/// <summary>
	/// Equips the tutorial team's first shirt, with the pool chosen from that team's macro type.
	/// </summary>
	public void SetPlayerDefaultShirt()
	{
		SetPlayerShirt(FootballManagement.ManagementDataManager.GetInstance().GetTeamById(StaticConf.Management.Team.TutorialPlayerTeamId, FootballManagement.TeamNotFoundReaction.LoadTeamsAsset), SetShirtOpt.None);
	}

	/// <summary>
	/// Picks the pool from the team's macro type (National goes to the national pool, anything else
	/// to club) and uses shirt 0.
	/// </summary>
	public void SetPlayerShirt(FootballManagement.Team team, SetShirtOpt opt = SetShirtOpt.None)
	{
		TeamPool pool = team.Data.MacroType == FootballManagement.TeamMacroType.National ? TeamPool.National : TeamPool.Club;
		SetPlayerShirt(pool, team, 0, opt);
	}

	public void SetPlayerShirt(TeamPool pool, FootballManagement.Team team, SetShirtOpt opt = SetShirtOpt.None)
	{
		SetPlayerShirt(pool, team, 0, opt);
	}

	public void SetTeamShirt(FootballManagement.Team team)
	{
		SetTeamShirt(team, 0);
	}

	/// <summary>
	/// Picks the opponent shirt that ShirtUtils rates most different from the player's current
	/// shirt. A team-based player shirt must already be set, because the player's team and index
	/// are read without checks.
	/// </summary>
	public void SetOpponentShirt(FootballManagement.Team team) 
	{
		FootballManagement.ShirtData playerShirt = playerCurrentShirtTeam.Data.Shirts[PlayerCurrentShirtIndex];
		int opponentShirtIndex = ShirtUtils.GetMostDifferentShirtIndex(playerShirt, team.Data.Shirts);
		SetOpponentShirt(team, opponentShirtIndex);
	}

	/// <summary>
	/// Mirrors the player's shirt onto the team atlas. A team-based player shirt reuses its team
	/// and index. A raw-colour shirt reuses the equipped params' mask and colours. With neither
	/// set, nothing happens.
	/// </summary>
	public void SetTeamShirt()
	{
		if (playerCurrentShirtTeam != null)
		{
			SetTeamShirt(playerCurrentShirtTeam, playerCurrentShirtIndex);
		}
		else
		{
			ShirtTextureLoaderParam param = GetCurrentPlayerShirtParams();
			if (param != null)
			{
				SetTeamShirt(param.maskName, ShirtUtils.GetNormalAtlasFromMaskName(param.maskName), param.color0, param.color1, param.color2);
			}
		}
	}

	/// <summary>
	/// Option handling: with a shirt equipped, AutoEquipOnlyIfPoolIsEqualToCurrent becomes
	/// NoAutoEquip when the team's pool differs. For example, with a national shirt (type 11)
	/// equipped and a club team requested (type 10), the shirt still bakes but is not applied.
	/// IgnoreIfTeamShirtIsAlreadyEquipped returns early when the current team has the same
	/// CompleteId.
	/// </summary>
	public void SetPlayerShirt(TeamPool pool, FootballManagement.Team team, int shirtIndex, SetShirtOpt opt = SetShirtOpt.None)
	{
		if (IsShirtEquipped() && 
			opt == SetShirtOpt.AutoEquipOnlyIfPoolIsEqualToCurrent && !IsSamePoolOfEquipped(team))
		{
			opt = SetShirtOpt.NoAutoEquip;
		}
			
		if (opt == SetShirtOpt.IgnoreIfTeamShirtIsAlreadyEquipped && IsTeamShirtEquipped(team))
		{
			return;
		}

		// Sleeves mask and normal with white colours are the defaults passed by ref for
		// ConvertTeamToRawData to fill from the team's shirt data.
		string newMaskName = ShirtUtils.GetMaskFromShirtStyle(FootballManagement.ShirtStyle.Sleeves);
		string newNormalName = ShirtUtils.GetNormalFromShirtStyle(FootballManagement.ShirtStyle.Sleeves);
		Color newColor0 = Color.white;
		Color newColor1 = Color.white;
		Color newColor2 = Color.white;

		// NoAutoEquip leaves the recorded index and team unchanged, so getters keep describing the
		// equipped shirt.
		if (opt != SetShirtOpt.NoAutoEquip)
		{
			playerCurrentShirtIndex = shirtIndex;
			playerCurrentShirtTeam = team;
		}
		
		// playerCurrentShirtTags is passed by ref even under NoAutoEquip.
		ShirtUtils.ConvertTeamToRawData(team, shirtIndex, ref newMaskName, ref newNormalName, ref newColor0, ref newColor1, ref newColor2, ref playerCurrentShirtTags);

		// The pool picks the resource type that IsSamePoolOfEquipped and GetLastBakedPlayerShirt
		// later compare against.
		const int clubResourceType = 10;
		const int nationalResourceType = 11;
		CreatePlayerShirt(pool == TeamPool.Club ? clubResourceType : nationalResourceType, newMaskName, newNormalName, newColor0, newColor1, newColor2, opt);
	}

	public void SetTeamShirt(FootballManagement.Team team, int shirtIndex)
	{	
		string newMaskName = ShirtUtils.GetMaskFromShirtStyle(FootballManagement.ShirtStyle.Sleeves);
		string newNormalName = ShirtUtils.GetNormalFromShirtStyle(FootballManagement.ShirtStyle.Sleeves);
		Color newColor0 = Color.white;
		Color newColor1 = Color.white;
		Color newColor2 = Color.white;

		teamCurrentShirtIndex = shirtIndex;
		teamCurrentShirtTeam = team;

		ShirtUtils.ConvertTeamToRawData(team, shirtIndex, ref newMaskName, ref newNormalName, ref newColor0, ref newColor1, ref newColor2,
			ref teamCurrentShirtTags);

		const int teamResourceType = 12;
		CreateTeamShirt(teamResourceType, newMaskName, newNormalName, newColor0, newColor1, newColor2);
	}

	public void SetOpponentShirt(FootballManagement.Team team, int shirtIndex)
	{
		string newMaskName = ShirtUtils.GetMaskFromShirtStyle(FootballManagement.ShirtStyle.Sleeves);
		string newNormalName = ShirtUtils.GetNormalFromShirtStyle(FootballManagement.ShirtStyle.Sleeves);
		Color newColor0 = Color.white;
		Color newColor1 = Color.white;
		Color newColor2 = Color.white;
		
		opponentCurrentShirtIndex = shirtIndex;
		opponentCurrentShirtTeam = team;

		ShirtUtils.ConvertTeamToRawData(team, shirtIndex, ref newMaskName, ref newNormalName, ref newColor0, ref newColor1, ref newColor2,
			ref opponentCurrentShirtTags);

		const int opponentResourceType = 13;
		CreateOpponentShirt(opponentResourceType, newMaskName, newNormalName, newColor0, newColor1, newColor2);
	}

	/// <summary>
	/// Raw-colour setters clear the team-based state so the index getters return -1 and the team
	/// getters return null.
	/// </summary>
	public void SetPlayerShirt(string maskName, string normalName, Color color0, Color color1, Color color2)
	{
		playerCurrentShirtIndex = -1;
		playerCurrentShirtTags = null;
		playerCurrentShirtTeam = null;

		const int resourceType = 10;
		CreatePlayerShirt(resourceType, maskName, normalName, color0, color1, color2, SetShirtOpt.None);
	}

	public void SetTeamShirt(string maskName, string normalName, Color color0, Color color1, Color color2)
	{
		teamCurrentShirtIndex = -1;
		teamCurrentShirtTags = null;
		teamCurrentShirtTeam = null;

		const int resourceType = 12;
		CreateTeamShirt(resourceType, maskName, normalName, color0, color1, color2);
	}

	public void SetOpponentShirt(string maskName, string normalName, Color color0, Color color1, Color color2)
	{
		opponentCurrentShirtIndex = -1;
		opponentCurrentShirtTags = null;
		opponentCurrentShirtTeam = null;

		const int resourceType = 13;
		CreateOpponentShirt(resourceType, maskName, normalName, color0, color1, color2);
	}

	/// <summary>
	/// Builds the bake params with the body renderer's shader, or the combined skinned renderer's
	/// shader when the first config has no body renderer.
	/// </summary>
	private void CreatePlayerShirt(int resourceType, string maskName, string normalName, Color color0, Color color1, Color color2, SetShirtOpt opt)
	{	
		ShirtTextureLoaderParam param = new ShirtTextureLoaderParam(resourceType);

		if(player.configs[0].bodyRenderer != null)
		{
			param.shirtShader = player.configs[0].bodyRenderer.sharedMaterial.shader;
		}
		else
		{
			param.shirtShader = player.configs[0].combinedSkinnedRenderer.sharedMaterial.shader;
		}
		param.maskName = maskName;
		param.normalTanName = normalName;
		param.normalObjName = "Body_N_OBJ";
		param.lookupName = "body_lookup";
		param.color0 = color0;
		param.color1 = color1;
		param.color2 = color2;
		
		// Only requests that may auto-equip become the target that the completion handler compares
		// against.
		if (opt != SetShirtOpt.NoAutoEquip)
		{
			playerToEquipShirtParam = param;
		}
		
		// If an identical request is already loading, nothing is done: no lock is taken and that
		// earlier load's completion handler applies the result.
		if(!FootballResourceManager.Instance.Loading(param))
		{
			Loading.Lock();
			pendingLock++;
			
			// The recycled flag tells event listeners whether the material came from the cache
			// (true) or a fresh bake (false).
			playerShirtRecycled = false;
			if(!FootballResourceManager.Instance.Contains(param))
			{
				FootballResourceManager.Instance.Create(param, OnPlayerShirtLoadComplete);
			}
			else
			{
				// A cached shirt completes synchronously; the lock taken above is released inside
				// the handler, keeping Lock and Unlock balanced.
				playerShirtRecycled = true;
				OnPlayerShirtLoadComplete(param);
			}
		}
	}

	/// <summary>
	/// Same flow as CreatePlayerShirt but builds atlas params, with the normal atlas derived from
	/// the mask name. The completion handler applies whatever was baked last for type 12, without
	/// an id check.
	/// </summary>
	private void CreateTeamShirt(int resourceType, string maskName, string normalName, Color color0, Color color1, Color color2)
	{
		ShirtTextureAtlasLoaderParam param = new ShirtTextureAtlasLoaderParam(resourceType);
		
		if(teammates.configs[0].bodyRenderer != null)
		{
			param.shirtShader = teammates.configs[0].bodyRenderer.sharedMaterial.shader;
		}
		else
		{
			param.shirtShader = teammates.configs[0].combinedSkinnedRenderer.sharedMaterial.shader;
		}
		param.maskName        = maskName;
		param.atlasColorName  = "Atlas_d";
		param.atlasNormalName = ShirtUtils.GetNormalAtlasFromMaskName(maskName);
		param.lookupName      = "atlas_lookup";
		param.color0          = color0;
		param.color1          = color1;
		param.color2          = color2;
		
		if(!FootballResourceManager.Instance.Loading(param))
		{
			Loading.Lock();
			pendingLock++;
			
			teamShirtRecycled = false;
			
			if(!FootballResourceManager.Instance.Contains(param))
			{
				FootballResourceManager.Instance.Create(param, OnTeamShirtLoadComplete);
			}
			else
			{
				teamShirtRecycled = true;
				OnTeamShirtLoadComplete(param);
			}
		}
	}

	/// <summary>
	/// Opponent counterpart of CreateTeamShirt, using type 13 and the opponents' shader.
	/// </summary>
	private void CreateOpponentShirt(int resourceType, string maskName, string normalName, Color color0, Color color1, Color color2)
	{
		ShirtTextureAtlasLoaderParam param = new ShirtTextureAtlasLoaderParam(resourceType);
		
		if(opponents.configs[0].bodyRenderer != null)
		{
			param.shirtShader = opponents.configs[0].bodyRenderer.sharedMaterial.shader;
		}
		else
		{
			param.shirtShader = opponents.configs[0].combinedSkinnedRenderer.sharedMaterial.shader;
		}
		param.maskName        = maskName;
		param.atlasColorName  = "Atlas_d";
		param.atlasNormalName = ShirtUtils.GetNormalAtlasFromMaskName(maskName);
		param.lookupName      = "atlas_lookup";
		param.color0          = color0;
		param.color1          = color1;
		param.color2          = color2;
		
		if(!FootballResourceManager.Instance.Loading(param))
		{
			Loading.Lock();
			pendingLock++;
			
			opponentShirtRecycled = false;
			
			if(!FootballResourceManager.Instance.Contains(param))
			{
				FootballResourceManager.Instance.Create(param, OnOpponentsShirtLoadComplete);
			}
			else
			{
				opponentShirtRecycled = true;
				OnOpponentsShirtLoadComplete(param);
			}
		}
	}

	/// <summary>
	/// Each goalkeeper config receives the same uniform name, which is also the one Preload loads.
	/// A config is changed only if that uniform is already in the resource manager.
	/// </summary>
	public void SetGoalkeepersShirt()
	{		
		for (int i=0; i<teamGoalkeeper.configs.Length; i++)
		{
			SetUniformTo(teamGoalkeeper.configs[i], GetRandomUniform());
		}
		
		for (int i=0; i<opponentGoalkeeper.configs.Length; i++)
		{
			SetUniformTo(opponentGoalkeeper.configs[i], GetRandomUniform());
		}
	}

	/// <summary>
	/// The lock is released for every completion, but the material is applied only when this result
	/// matches the latest equip request. Stale or NoAutoEquip loads therefore leave the current
	/// shirt and the equipped params as they are.
	/// </summary>
	private void OnPlayerShirtLoadComplete(BaseResourceParams baseParams)
	{
		pendingLock--;
		Loading.Unlock();
		
		if (playerToEquipShirtParam.GetUniqueId() == baseParams.GetUniqueId())
		{
			playerEquippedShirtParam = (ShirtTextureLoaderParam)baseParams;
			
			ShirtTextureLoader.ShirtTextureSet ts = GetLastBakedPlayerShirt();
			SetShirtConfig(player.configs, ts.material);
			
			if (OnPlayerShirtChanged != null)
			{
				OnPlayerShirtChanged(playerShirtRecycled);
			}
		}
	}
	
	/// <summary>
	/// The team atlas is applied to both the player and the teammates, so the player's atlas
	/// follows the team shirt.
	/// </summary>
	private void OnTeamShirtLoadComplete(BaseResourceParams baseParams)
	{
		pendingLock--;
		Loading.Unlock();
		
		ShirtAtlasTextureLoader.ShirtAtlasTextureSet ts = GetLastBakedTeamShirt();
		
		SetAtlasConfig(player.configs, ts.material);
		
		SetAtlasConfig(teammates.configs, ts.material);
		
		if (OnTeamShirtChanged != null)
		{
			OnTeamShirtChanged(teamShirtRecycled);
		}
	}
	
	private void OnOpponentsShirtLoadComplete(BaseResourceParams baseParams)
	{
		pendingLock--;
		Loading.Unlock();
		
		ShirtAtlasTextureLoader.ShirtAtlasTextureSet ts = GetLastBakedOpponentShirt();
		
		SetAtlasConfig(opponents.configs, ts.material);

		if (OnOpponentShirtChanged != null)
		{
			OnOpponentShirtChanged(opponentShirtRecycled);
		}
	}

	/// <summary>
	/// Fetches the cached uniform set and uses its first entry. When it is not cached, the config
	/// keeps its current atlas.
	/// </summary>
	private void SetUniformTo(PlayerConfiguration playerConfig, string uniformType)
	{

		UniformTextureSetLoaderParam uniformParam = new UniformTextureSetLoaderParam();
		uniformParam.uniformType = uniformType;
		
		if (FootballResourceManager.Instance.Contains(uniformParam))
		{
			UniformTextureSetLoader.UniformTextureSet uniformSet = (UniformTextureSetLoader.UniformTextureSet)FootballResourceManager.Instance.Get(uniformParam, ResourceManager.SelectOptions.All)[0];
			
			playerConfig.SetAtlas(uniformSet.material);
		}
	
	}

	private void SetShirtConfig(PlayerConfiguration[] iConf, Material iMaterial)
	{
		for (int i=0; i<iConf.Length; i++)
		{
			iConf[i].SetShirt(iMaterial);
		}
	}
	
	private void SetAtlasConfig(PlayerConfiguration[] iConf, Material iMaterial)
	{
		for (int i=0; i<iConf.Length; i++)
		{
			iConf[i].SetAtlas(iMaterial);
		}
	}

	private bool IsTeamShirtEquipped(FootballManagement.Team team)
	{
		if (playerCurrentShirtTeam != null &&
			team.Data.CompleteId.Equals(playerCurrentShirtTeam.Data.CompleteId))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Compares the resource type of the team's pool with the equipped shirt's type. It returns
	/// false when nothing is equipped yet.
	/// </summary>
	private bool IsSamePoolOfEquipped(FootballManagement.Team team)
	{
		if (playerEquippedShirtParam != null && 
			GetResourceTypeByPool(GetPoolByMacroType(team)) == playerEquippedShirtParam.resourceType)
		{
			return true;
		}

		return false;
	}

	private bool IsShirtEquipped() 
	{ 
		return playerEquippedShirtParam != null; 
	}

	private TeamPool GetPoolByMacroType(FootballManagement.Team team)
	{
		return (team.Data.MacroType == FootballManagement.TeamMacroType.National ? TeamPool.National : TeamPool.Club);
	}

	private int GetResourceTypeByPool(TeamPool pool)
	{
		const int clubResourceType = 10;
		const int nationalResourceType = 11;
		return (pool == TeamPool.Club ? clubResourceType : nationalResourceType);
	}
	
	/// <summary>
	/// Uses the equipped shirt's resource type, 10 or 11, so a shirt must have been equipped first.
	/// The method dereferences playerEquippedShirtParam.
	/// </summary>
	public ShirtTextureLoader.ShirtTextureSet GetLastBakedPlayerShirt()
	{
		return FootballResourceManager.Instance.GetLatest(playerEquippedShirtParam.resourceType) as ShirtTextureLoader.ShirtTextureSet;
	}
	
	public ShirtAtlasTextureLoader.ShirtAtlasTextureSet GetLastBakedTeamShirt()
	{
		const int teamResourceType = 12;
		return FootballResourceManager.Instance.GetLatest(teamResourceType) as ShirtAtlasTextureLoader.ShirtAtlasTextureSet;
	}
	
	public ShirtAtlasTextureLoader.ShirtAtlasTextureSet GetLastBakedOpponentShirt()
	{
		const int opponentResourceType = 13;
		return FootballResourceManager.Instance.GetLatest(opponentResourceType) as ShirtAtlasTextureLoader.ShirtAtlasTextureSet;
	}

	/// <summary>
	/// Returns the baked team shirt's first colour, or white if no team shirt has been baked.
	/// </summary>
	public Color GetCurrentTeamColor()
	{
		ShirtAtlasTextureLoader.ShirtAtlasTextureSet ts = GetLastBakedTeamShirt();
		return ts != null ? ((ShirtBakeParams)ts.bakeParams).color0 : Color.white;
	}

	public Color GetCurrentOpponentColor()
	{
		ShirtAtlasTextureLoader.ShirtAtlasTextureSet ts = GetLastBakedOpponentShirt();
		return ts != null ? ((ShirtBakeParams)ts.bakeParams).color0 : Color.white;
	}

	private string GetRandomUniform() {
		return "Atlas_gol_team_d";
	}

	/// <summary>
	/// Leaves the ref arguments untouched and returns false when no team shirt has been baked.
	/// </summary>
	public bool GetCurrentTeamColors(ref Color color0, ref Color color1, ref Color color2)
	{
		ShirtAtlasTextureLoader.ShirtAtlasTextureSet ts = GetLastBakedTeamShirt();
		if (ts != null)
		{
			ShirtBakeParams bakeParams = (ShirtBakeParams)ts.bakeParams;
			color0 = bakeParams.color0;
			color1 = bakeParams.color1;
			color2 = bakeParams.color2;
			return true;
		}

		return false;
	}

	public bool GetCurrentOpponentColors(ref Color color0, ref Color color1, ref Color color2)
	{
		ShirtAtlasTextureLoader.ShirtAtlasTextureSet ts = GetLastBakedOpponentShirt();
		if (ts != null)
		{
			ShirtBakeParams bakeParams = (ShirtBakeParams)ts.bakeParams;
			color0 = bakeParams.color0;
			color1 = bakeParams.color1;
			color2 = bakeParams.color2;
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Returns the params of the shirt actually applied, not one still loading, or null before the
	/// first equip.
	/// </summary>
	public ShirtTextureLoaderParam GetCurrentPlayerShirtParams()
	{
		return playerEquippedShirtParam;
	}

	/// <summary>
	/// Read from the latest baked type-12 set rather than from this controller's fields, so it
	/// reflects what the resource manager holds.
	/// </summary>
	public ShirtTextureAtlasLoaderParam GetCurrentTeamShirtParams()
	{
		ShirtAtlasTextureLoader.ShirtAtlasTextureSet ts = GetLastBakedTeamShirt();
		return ts != null ? ts.shirtParams : null;
	}

	public ShirtTextureAtlasLoaderParam GetCurrentOpponentShirtParams()
	{
		ShirtAtlasTextureLoader.ShirtAtlasTextureSet ts = GetLastBakedOpponentShirt();
		return ts != null ? ts.shirtParams : null;
	}

	public bool IsLoading
	{
		get
		{
			return pendingLock > 0;
		}
	}

	/// <summary>
	/// Flushes all type-12 resources. The callback then clears the recorded team shirt state, as
	/// the raw-colour setters do.
	/// </summary>
	public void FlushTeamShirt()
	{
		const int teamResourceType = 12;
		FootballResourceManager.Instance.Flush(teamResourceType, OnFlushTeamShirt);
	}

	public void FlushOpponentShirt()
	{
		const int opponentResourceType = 13;
		FootballResourceManager.Instance.Flush(opponentResourceType, OnFlushOpponentShirt);
	}

	private void OnFlushTeamShirt(int resourceType)
	{
		teamCurrentShirtIndex = -1;
		teamCurrentShirtTags = null;
		teamCurrentShirtTeam = null;
	}

	private void OnFlushOpponentShirt(int resourceType)
	{
		opponentCurrentShirtIndex = -1;
		opponentCurrentShirtTags = null;
		opponentCurrentShirtTeam = null;
	}
}
