/*
 * Connects each serialized atlas package to the atlas texture held by the resource loader and
 * registers it in the UIAtlasComponent registry, or reverses both steps. The parameterless methods
 * act on every package; the params overloads act only on packages whose ID appears in the given
 * ids.
 */
using System;
using ABM;
using RL;
using UnityEngine;

[Serializable]
public class AtlasConfigurator {
    [SerializeField]
    private UIAtlasPackage[] atlasPackages;

    /// <summary>
    /// The texture is looked up by a uid built from the package ID and the atlas bundle id; the as
    /// cast leaves the material texture null if the result is not a Texture2D. The Contains check
    /// keeps repeated calls from adding the same id twice.
    /// </summary>
    public void SetAtlasTextureLoaded() {
        for (int i = 0; i < atlasPackages.Length; i++) {
            string atlasRuid = ResourceLoaderUtils.GetResourceUid(atlasPackages[i].ID, AssetBundlesIds.TextureAtlas);
            atlasPackages[i].AtlasReference.spriteMaterial.mainTexture = ResourceLoader.Instance.GetResourceByUid(atlasRuid) as Texture2D;
            if (!UIAtlasComponent.Instance.Contains(atlasPackages[i].ID)) {
                UIAtlasComponent.Instance.AddAtlas(atlasPackages[i].ID, atlasPackages[i].AtlasReference);
            }
        }
    }

    public int GetNumAtlas() {
        return atlasPackages.Length;
    }

    /// <summary>
    /// The texture is cleared only when AtlasLoader reports a count of exactly 1;
    /// GetRefCountOfTexture throws for an ID never loaded through AtlasLoader.
    /// </summary>
    public void UnsetAtlasTextureLoaded() {
        for (int i = 0; i < atlasPackages.Length; i++) {
            if (UIAtlasComponent.Instance.Contains(atlasPackages[i].ID)) {
                UIAtlasComponent.Instance.RemoveAtlas(atlasPackages[i].ID);
            }
            if(AtlasLoader.GetRefCountOfTexture(atlasPackages[i].ID) - 1 == 0) {
                atlasPackages[i].AtlasReference.spriteMaterial.mainTexture = null;
            }
        }
    }

    /// <summary>
    /// Under C# overload rules a call with no arguments binds to the parameterless overload, not
    /// this one; a null ids array makes Array.Exists throw.
    /// </summary>
    public void SetAtlasTextureLoaded(params string[] ids) {
        for (int i = 0; i < atlasPackages.Length; i++) {
            if (Array.Exists(ids, elem => elem == atlasPackages[i].ID)) {
                string atlasRuid = ResourceLoaderUtils.GetResourceUid(atlasPackages[i].ID, AssetBundlesIds.TextureAtlas);
                atlasPackages[i].AtlasReference.spriteMaterial.mainTexture = ResourceLoader.Instance.GetResourceByUid(atlasRuid) as Texture2D;
                if (!UIAtlasComponent.Instance.Contains(atlasPackages[i].ID)) {
                    UIAtlasComponent.Instance.AddAtlas(atlasPackages[i].ID, atlasPackages[i].AtlasReference);
                }
            }
        }
    }

    public void UnsetAtlasTextureLoaded(params string[] ids) {
        for (int i = 0; i < atlasPackages.Length; i++) {
            if (Array.Exists(ids, elem => elem == atlasPackages[i].ID)) {
                if (UIAtlasComponent.Instance.Contains(atlasPackages[i].ID)) {
                    UIAtlasComponent.Instance.RemoveAtlas(atlasPackages[i].ID);
                }
                if (AtlasLoader.GetRefCountOfTexture(atlasPackages[i].ID) - 1 == 0) {
                    atlasPackages[i].AtlasReference.spriteMaterial.mainTexture = null;
                }
            }
        }
    }
}
