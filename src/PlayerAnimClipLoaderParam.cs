/*
 * Describes a player animation clip request whose bundle id is fixed by
 * AssetBundlesIds.PlayerAnimations, so only clipId varies and Clone copies just that.
 */
using ABM;

public class PlayerAnimClipLoaderParam : BaseResourceParams
{
    public string clipId;

    public PlayerAnimClipLoaderParam()
    {        

        resourceType = FootballResourceManager._TYPE_PLAYER_ANIMATION_CLIP;
    }

    public int assetBundleId { get { return AssetBundlesIds.PlayerAnimations; } }

    public override string GetUniqueId()
    {
        // The bundle id sits between prefix and clip, as in "PlayerAnimClip_<bundle>_<clip>".
        return "PlayerAnimClip_" + assetBundleId + "_" + clipId;
    }

    public override BaseResourceParams Clone()
    {
        return new PlayerAnimClipLoaderParam()
        {
            clipId = clipId
        };
    }
}
