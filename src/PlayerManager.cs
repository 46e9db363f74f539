/*
 * Lazily creates one shared manager that, on first use, pulls the pooled player objects for five
 * tags, caches each one's PlayerConfiguration and body, shoes and skin renderers, and gives those
 * caches to eight appearance controllers. It then subscribes to management and match events: a
 * signed or repositioned contract or a new active match sets the main player's shirt for the
 * relevant team, and equipping shoes forwards the equipped pair to the shoes controller.
 * Non-recycled shirt or shoe changes paste the latest shoes texture into the baked team shirt
 * atlas. It also combines, uncombines, shows and hides the main player's meshes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FootballManagement;


public class PlayerManager
{
    /// <summary>
    /// Holds parallel arrays for one tag: index i in body, shoes and skin is the renderer of
    /// configs[i].
    /// </summary>
    public class PlayerCachedData
    {
        public PlayerConfiguration[]    configs;
        public Renderer[]               body;
        public Renderer[]               shoes;
        public Renderer[]               skin;

        public PlayerCachedData() { }
        ~PlayerCachedData() { body = null; shoes = null; skin = null; }
    };

	private static PlayerManager instance;
	
	private PlayerCachedData player;
    private PlayerCachedData teammates;
    private PlayerCachedData opponents;
    private PlayerCachedData teamGoalkeeper;
    private PlayerCachedData opponentGoalkeeper;
	private ShirtController shirtController;
	private ShirtNameController nameController;
	private ShoesController shoesController;
	private SkinController skinController;
    private HeightController heightController;
    private HairController hairController;
    private LookController lookController;
    private ClipController clipController;
    /// <summary>
    /// -1 means no combined mesh is currently built for the main player.
    /// </summary>
    public int currentCombinedSkinIndex = -1;
		
    private PlayerManager()
    {
        // The caches must exist before the controllers below, since each controller receives all
        // five.
        CacheRenderers("Player" , out player);
        CacheRenderers("Teammate" , out teammates);
        CacheRenderers("Opponent" , out opponents);
        CacheRenderers("GoalkeeperTeammate" , out teamGoalkeeper);
        CacheRenderers("Goalkeeper" , out opponentGoalkeeper);

        shirtController = new ShirtController(player, teammates, opponents, teamGoalkeeper, opponentGoalkeeper);
        nameController = new ShirtNameController(player, teammates, opponents, teamGoalkeeper, opponentGoalkeeper);
        shoesController = new ShoesController(player, teammates, opponents, teamGoalkeeper, opponentGoalkeeper);
        skinController = new SkinController(player, teammates, opponents, teamGoalkeeper, opponentGoalkeeper);
        heightController = new HeightController(player, teammates, opponents, teamGoalkeeper, opponentGoalkeeper);
        hairController = new HairController(player, teammates, opponents, teamGoalkeeper, opponentGoalkeeper);
        lookController = new LookController(player, teammates, opponents, teamGoalkeeper, opponentGoalkeeper);
        clipController = new ClipController(player, teammates, opponents, teamGoalkeeper, opponentGoalkeeper);

        // Subscribing comes after the controllers are built because the handlers use
        // shirtController and shoesController.
        FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
        FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += HandleOnContractUpdate;
        FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnConsumableUpdate += HandleOnConsumableUpdate;

        shirtController.OnTeamShirtChanged += HandleOnTeamShirtChanged;
        shoesController.OnPlayerShoesChanged += HandleOnPlayerShoesChanged;
        FootballManagement.MatchPlayer.GetInstance().OnActiveMatchUpdate += HandleOnActiveMatchUpdate;
    }

    /// <summary>
    /// Only acts while a match is in play, then dresses the main player in the shirt of the team
    /// they play for in that match.
    /// </summary>
    private void HandleOnActiveMatchUpdate(int matchId)
    {
        if (FootballManagement.MatchPlayer.GetInstance().ActiveMatchInPlay != null)
        {
            Team team = FootballManagement.MatchPlayer.GetInstance().ActiveMatchInPlay.match.TeamPlayerPlaysIn(FootballManagement.ManagementDataManager.GetInstance().MainPlayer);
            Instance.Shirt.SetPlayerShirt(team, ShirtController.SetShirtOpt.IgnoreIfTeamShirtIsAlreadyEquipped);
        }
    }

    /// <summary>
    /// A recycled change skips the atlas rewrite, so only a newly produced shirt or shoes texture
    /// is pasted.
    /// </summary>
    private void HandleOnPlayerShoesChanged(bool recycled)
    {
        if (!recycled)
        {
            AddShoesToTeamAtlas();
        }
    }

    private void HandleOnTeamShirtChanged(bool recycled)
    {
        if (!recycled)
        {
            AddShoesToTeamAtlas();
        }
    }

    /// <summary>
    /// Writes the latest shoes texture into the lower right part of the last baked team shirt atlas
    /// and does nothing if either set or texture is null. For a 1024x1024 atlas and a 256x128 shoes
    /// texture, the block goes at x = 1024 * 0.5 = 512, y = 0, covering 512..767 by 0..127.
    /// </summary>
    private void AddShoesToTeamAtlas()
    {
        ShirtAtlasTextureLoader.ShirtAtlasTextureSet shirtAtlasSet = Instance.Shirt.GetLastBakedTeamShirt();
        ShirtTextureLoader.ShirtTextureSet shoesShirtGoalkeeperSet = FootballResourceManager.Instance.GetLatest(FootballResourceManager._TYPE_PLAYER_SHOES_TEXTURE) as ShirtTextureLoader.ShirtTextureSet;

        if (shirtAtlasSet != null && shoesShirtGoalkeeperSet != null && shirtAtlasSet.atlasColor != null && shoesShirtGoalkeeperSet.mainTex != null)
        {
            const float relativeX = 0.5f;
            const float relativeY = 0.0f;

            int textureX = (int)(shirtAtlasSet.atlasColor.width * relativeX);
            int textureY = (int)(shirtAtlasSet.atlasColor.height * relativeY);
            int subTextureWidth = shoesShirtGoalkeeperSet.mainTex.width;
            int subTextureHeight = shoesShirtGoalkeeperSet.mainTex.height;

            shirtAtlasSet.atlasColor.SetPixels(textureX, textureY, subTextureWidth, subTextureHeight, shoesShirtGoalkeeperSet.mainTex.GetPixels());
            // Apply uploads the changed pixels to the GPU, so without it the renderers keep
            // showing the old atlas.
            shirtAtlasSet.atlasColor.Apply();
        }
    }

    /// <summary>
    /// Adds the contract and consumable handlers to whichever object MainPlayer now returns.
    /// </summary>
    private void HandleOnMainPlayerChange()
    {
        FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += HandleOnContractUpdate;
        FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnConsumableUpdate += HandleOnConsumableUpdate;
    }

    /// <summary>
    /// Reacts only when shoes are equipped or replaced. It then reads the player's currently
    /// equipped shoes, not the consumable named by consumableId.
    /// </summary>
    private void HandleOnConsumableUpdate(FootballManagement.PlayerData.ConsumableUpdateType updateType, int consumableId)
    {
        ConsumableData consumable = FootballManagement.ManagementDataManager.GetInstance().GetConsumableById(consumableId);
        ConsumableType consumableType = consumable.Type;

        if (consumableType == ConsumableType.FootballShoes)
        {
            if (updateType == PlayerData.ConsumableUpdateType.Equipped ||
                updateType == PlayerData.ConsumableUpdateType.ReplacedEquipped)
            {
                Nullable<PlayerConsumable> consumableToEquip = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.GetEquippedConsumable(ConsumableType.FootballShoes);
                // Assumes a pair is equipped. Value on an empty Nullable throws
                // InvalidOperationException.
                ConsumableData consumableData = FootballManagement.ManagementDataManager.GetInstance().GetConsumableById(consumableToEquip.Value.id);
                shoesController.SetPlayerShoes(consumableData);
            }
        }

    }

    private void HandleOnContractUpdate(FootballManagement.PlayerData.ContractChangeType changeType, FootballManagement.PlayerContract contract)
    {
        if (changeType == FootballManagement.PlayerData.ContractChangeType.Signed || changeType == FootballManagement.PlayerData.ContractChangeType.RosterPositionUpdated)
        {
            // The contractor of a signed or repositioned contract is assumed to be a Team; any
            // other contractor type makes Contractor's cast throw.
            FootballManagement.Team team = contract.Contractor;
            
            Shirt.SetPlayerShirt(team, ShirtController.SetShirtOpt.AutoEquipOnlyIfPoolIsEqualToCurrent);
        }
    }

    /// <summary>
    /// Sizes the arrays from the tag's reported count, fills them from the objects returned for
    /// that tag, and hands each object back through ReleaseObject once its references have been
    /// read.
    /// </summary>
    private void CacheRenderers(string tag , out PlayerCachedData data)
    {
        data = new PlayerCachedData();

        int count = MatchResourcesManager.Instance.GetCountObjectByTagID(tag);
        List<GameObject> objects = MatchResourcesManager.Instance.GetAllObjectsByTag(tag);

        data.configs = new PlayerConfiguration[count];
        data.body   = new Renderer[count];
        data.shoes  = new Renderer[count];
        data.skin   = new Renderer[count];

        for (int i = 0; i < objects.Count; i++)
        {
            data.configs[i] = objects[i].GetComponent<PlayerConfiguration>();
            data.body[i]    = data.configs[i].bodyRenderer;
            data.shoes[i]   = data.configs[i].shoesRenderer;
            data.skin[i]    = data.configs[i].skinRenderer;
            MatchResourcesManager.Instance.ReleaseObject(objects[i]);
        }

    }

    public int CurrentCombinedSkinIndex
    {
        get
        {
            return currentCombinedSkinIndex;
        }
    }
    
    /// <summary>
    /// Rebuilds the combined mesh only when the skin index differs from the last combined one.
    /// Because the mapping never returns -1, the first call after construction or DeleteCombined
    /// always combines. For example, "Skin_type2_d" gives 11, and a second call with 11 already
    /// stored does nothing.
    /// </summary>
    public void CombinePlayer()
    {
        int skinIndex = SkinIndexBySkinType(skinController.CurrentPlayerSkinType);
        if (skinIndex != currentCombinedSkinIndex)
        {
           currentCombinedSkinIndex = skinIndex;
            for (int i = 0; i < player.configs.Length; i++)
            {
                // Configs without a SkinnedMeshCombiner are skipped.
                SkinnedMeshCombiner combiner = player.configs[i].GetComponent<SkinnedMeshCombiner>();
                if (combiner != null)
                {
                    combiner.CombinePlayer(skinIndex);

                }
            }
        }
        
    }

    /// <summary>
    /// Resetting to -1 afterwards makes the next CombinePlayer rebuild even if the skin is
    /// unchanged.
    /// </summary>
    public void DeleteCombined()
    {
        if (currentCombinedSkinIndex != -1)
        {
            for (int i = 0; i < player.configs.Length; i++)
            {
                SkinnedMeshCombiner combiner = player.configs[i].GetComponent<SkinnedMeshCombiner>();
                if (combiner != null)
                {
                    combiner.DeleteCombined();
                }
            }
            currentCombinedSkinIndex = -1;
        
        }
    }

    /// <summary>
    /// Unrecognised skin types fall back to the same index as "Skin_type3_d".
    /// </summary>
    private int SkinIndexBySkinType(string skinType)
    {
        switch (skinType)
        {
            case "Skin_type1_d":
                return 9;

            case "Skin_type2_d":
                return 11;

            case "Skin_type3_d":
                return 8;

            case "Skin_type4_d":
                return 10;
            
            default:
                return 8;
        }

    }

    /// <summary>
    /// Forwards the flag to every main player config's RenderersCtrl without a null check, unlike
    /// SetVisible.
    /// </summary>
    public void SetCombined(bool iOnOff)
    {
        for (int i = 0; i < player.configs.Length; i++)
        {
            player.configs[i].RenderersCtrl.SetCombined(iOnOff);
        }
    }

    /// <summary>
    /// Configs whose RenderersCtrl is null are skipped.
    /// </summary>
    public void SetVisible(bool iOnOff)
    {
        for (int i = 0; i < player.configs.Length; i++)
        {
            if (player.configs[i].RenderersCtrl != null)
            {
                player.configs[i].RenderersCtrl.SetVisible(iOnOff);
            }
        }
    }

    
	/// <summary>
	/// The first read builds the manager, which runs all caching and event subscription. Later
	/// reads return that same object.
	/// </summary>
	public static PlayerManager Instance
	{
		get
		{
			if(instance ==null)
			{
				instance = new PlayerManager();
			}
		
			return instance;
		}
	}
	
	/// <summary>
	/// Used by the contract and match handlers to set the main player's shirt.
	/// </summary>
	public ShirtController Shirt
	{
		get
		{
			return shirtController;
		}
	}
	
	public ShirtNameController ShirtName
	{
		get
		{
			return nameController;
		}
	}
	
	/// <summary>
	/// The controller whose OnPlayerShoesChanged event triggers the atlas rewrite.
	/// </summary>
	public ShoesController Shoes
	{
		get
		{
			return shoesController;
		}
	}
	
	/// <summary>
	/// Its CurrentPlayerSkinType decides the index used by CombinePlayer.
	/// </summary>
	public SkinController Skin
	{
		get
		{
			return skinController;
		}
	}


    /// <summary>
    /// Built from the same five caches as the other controllers.
    /// </summary>
    public HeightController Height
    {
        get
        {
            return heightController;
        }
    }

    /// <summary>
    /// Built from the same five caches as the other controllers.
    /// </summary>
    public HairController Hair
    {
        get
        {
            return hairController;
        }
    }

    /// <summary>
    /// Built from the same five caches as the other controllers.
    /// </summary>
    public LookController Look
    {
        get
        {
            return lookController;
        }
    }

    /// <summary>
    /// Built from the same five caches as the other controllers.
    /// </summary>
    public ClipController Clip
    {
        get
        {
            return clipController;
        }
    }

}
