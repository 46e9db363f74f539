/*
 * Extends shirt texture parameters with atlas normal and color names and overrides Clone so copies
 * keep those atlas fields.
 */
using UnityEngine;

public class ShirtTextureAtlasLoaderParam : ShirtTextureLoaderParam
{
    public string atlasNormalName;
    public string atlasColorName;

    public ShirtTextureAtlasLoaderParam(int resourceType) 
        : base(resourceType)
    {
    }

    /// <summary>
    /// GetUniqueId is inherited, so instances differing only in atlas names produce the same id.
    /// </summary>
    public override BaseResourceParams Clone()
    {
        return new ShirtTextureAtlasLoaderParam(resourceType)
        {
            maskName = maskName,
            shirtShader = shirtShader,
            normalTanName = normalTanName,
            normalObjName = normalObjName,
            lookupName = lookupName,
            color0 = color0,
            color1 = color1,
            color2 = color2,
            atlasColorName = atlasColorName,
            atlasNormalName = atlasNormalName,
        };
    }
}
