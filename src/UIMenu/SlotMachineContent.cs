/*
 * Menu content for the slot machine screen. Texture loading is chained: the program loads its own
 * textures, then the "SlotMachineContent" atlas loads, then the "SlotMachineAtlas" texture goes to
 * the rolls, and only after that is completion reported to the base. Activation hides the match
 * player model before showing the screen.
 */
using UnityEngine;

namespace UIMenu
{
public class SlotMachineContent : IMenuContent
{
    [SerializeField] private SlotMachineProgram slotMachineProgram;

	protected override bool InternalLoadTextureCondition()
	{
	    return true;
	}
	
	protected override void InternalUnLoadTexture()
	{
		AtlasLoader.UnloadContent("SlotMachineContent");
		slotMachineProgram.UnloadTextures();
	}
	
	protected override void InternalLoadTexture()
	{
	    slotMachineProgram.LoadTextures(OnLoadCompleted);
	}

    /// <summary>
    /// The roll textures are set before completion is reported, so the screen never starts with
    /// rolls lacking their atlas.
    /// </summary>
    private void OnTextureLoadCompleted()
    {
        Texture2D atlasTexture = AtlasLoader.GetAtlasLoaded("SlotMachineAtlas");
        slotMachineProgram.SetRollsTextures(atlasTexture);

        OnTextureLoadRequestCompleted();
    }

    private void OnLoadCompleted()
    {
        AtlasLoader.LoadContent("SlotMachineContent", OnTextureLoadCompleted);
    }
	
	protected override void InternalInitialize()
	{
	}

	protected override void InternalActivate()
	{
        HidePlayer();
		this.gameObject.SetActive(true);	    
	}

	protected override void InternalDeactivate()
	{
		this.gameObject.SetActive(false);
	}

	protected override void RegisterMenuContentId()
	{
		if (this.contentIdName == string.Empty)
			this.contentIdName = "SlotMachineContent";
		this.contentId = this.contentIdName.GetHashCode();
	}
	
	public override void Dealloc()
	{
		base.Dealloc();
	}

    /// <summary>
    /// Borrows the player object only to switch off its rendering, then releases it back to
    /// MatchResourcesManager.
    /// </summary>
    private void HidePlayer()
    {
        GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
        player.GetComponent<PlayerConfiguration>().SetRender(false);
        MatchResourcesManager.Instance.ReleaseObject(player);
    }
}
}
