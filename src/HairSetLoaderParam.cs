/*
 * Describes the hair preset prefab request, whose name and path are fixed, so every instance
 * yields the id "HairSet_Players/PlayerHairPresets" and Clone has no fields to copy.
 */
using UnityEngine;

public class HairSetLoaderParam : BaseResourceParams
{
    public HairSetLoaderParam()
    {
        resourceType = FootballResourceManager._TYPE_HAIR_SET;
    }

    public string HairSetPrefabName { get { return "PlayerHairPresets"; } }
    public string HairSetPrefabPath { get { return "Players/PlayerHairPresets"; } }

    public override string GetUniqueId()
    {
        return "HairSet_" + HairSetPrefabPath;
    }

    public override BaseResourceParams Clone()
    {
        return new HairSetLoaderParam()
        {
        };
    }
}
