/*
 * Describes a shirt texture built from a mask, a shader, normal and lookup texture names and three
 * colors; resourceType is supplied by the caller rather than fixed.
 */
using UnityEngine;

public class ShirtTextureLoaderParam : BaseResourceParams
{
    public string maskName;
    public Shader shirtShader;
    public string normalTanName;
    public string normalObjName;
    public string lookupName;
    public Color color0;
    public Color color1;
    public Color color2;

    public ShirtTextureLoaderParam(int resourceType)
    {
        this.resourceType = resourceType;
    }

    public override string GetUniqueId()
    {
        // Only resourceType, maskName and the three colors enter the id, so instances that differ
        // only in shader, normal or lookup names get the same id.
        return "ShirtTexture_" + resourceType + "_" + maskName + "_" + color0.ToString() + "_" + color1.ToString() + "_" + color2.ToString();
    }

    public override BaseResourceParams Clone()
    {
        return new ShirtTextureLoaderParam(resourceType)
        {
            maskName = maskName,
            shirtShader = shirtShader,
            normalTanName = normalTanName,
            normalObjName = normalObjName,
            lookupName = lookupName,
            color0 = color0,
            color1 = color1,
            color2 = color2
        };
    }
}
