/// <summary>
/// Describes a prefab load by path alone; the id is "Prefab_" plus PrefabPath, so instances with
/// equal paths share an id.
/// </summary>
public class PrefabLoaderParams : BaseResourceParams
{
    public string PrefabPath;

    public PrefabLoaderParams()
    {
        resourceType = FootballResourceManager._TYPE_PREFAB;
    }

    public override string GetUniqueId()
    {
        return "Prefab_" + PrefabPath;
    }

    public override BaseResourceParams Clone()
    {
        return new PrefabLoaderParams()
        {
            PrefabPath = PrefabPath
        };
    }
}
