/*
 * Describes a skin texture set request: the skin type alone forms the unique id, while the shader
 * is carried along through Clone without affecting the id.
 */
using UnityEngine;

public class SkinTextureSetLoaderParam : BaseResourceParams
{
    public string skinType;
    public Shader skinShader;

    public SkinTextureSetLoaderParam()
    {
        resourceType = FootballResourceManager._TYPE_SKIN_TEXTURE_SET;
    }

    public override string GetUniqueId()
    {
        // Instances with the same skinType but different shaders give the same id.
        return "SkinTextureSet_" + skinType;
    }

    public override BaseResourceParams Clone()
    {
        return new SkinTextureSetLoaderParam()
        {
            skinType = skinType,
            skinShader = skinShader
        };
    }

    ~SkinTextureSetLoaderParam()
    {
        skinShader = null;
    }
}
