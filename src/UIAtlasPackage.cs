/*
 * Serializable record of an atlas id and three atlas references, exposed read-only;
 * AtlasConfigurator uses ID and AtlasReference.
 */
using System;

[Serializable]
public class UIAtlasPackage {
    [UnityEngine.SerializeField]
    private string id;
    [UnityEngine.SerializeField]
    private UIAtlas atlasReference;
    [UnityEngine.SerializeField]
    private UIAtlas atlasHigh;
    [UnityEngine.SerializeField]
    private UIAtlas atlasLow;

    public string ID { get { return id; }}
    public UIAtlas AtlasReference { get { return atlasReference; }}
    public UIAtlas AtlasHigh { get { return atlasHigh; }}
    public UIAtlas AtlasLow { get { return atlasLow; }}
}
