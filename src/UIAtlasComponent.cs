/*
 * A process-wide registry of UI atlases keyed by the string hash of each atlas id.
 */
using System.Collections.Generic;

public sealed class UIAtlasComponent {
    private static readonly UIAtlasComponent instance = new UIAtlasComponent();
    public static UIAtlasComponent Instance { get { return instance; } }
    private Dictionary<int, UIAtlas> atlases = new Dictionary<int, UIAtlas>();

    public Dictionary<int, UIAtlas>.ValueCollection Atlases { get { return atlases.Values; } }

    private UIAtlasComponent() { }

    /// <summary>
    /// Unlike RemoveAll, this also detaches the texture from every registered atlas's material
    /// before emptying the registry.
    /// </summary>
    public void Clear() {
        foreach (UIAtlas atlas in atlases.Values) {
            atlas.spriteMaterial.mainTexture = null;
        }
        atlases.Clear();
    }

    /// <summary>
    /// Dictionary.Add throws for an id already present, or for another id with the same hash.
    /// </summary>
    public void AddAtlas(string id, UIAtlas atlas) {
        atlases.Add(id.GetHashCode(), atlas);
    }

    public void RemoveAtlas(string iD) {
        atlases.Remove(iD.GetHashCode());
    }

    public void RemoveAll() {
        atlases.Clear();
    }

    public bool Contains(string id) {
        return atlases.ContainsKey(id.GetHashCode());
    }

    public UIAtlas GetAtlas(string id) {
        return atlases[id.GetHashCode()];
    }
}
