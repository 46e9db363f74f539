/*
 * Describes a uniform texture set made of a type, a shader and two texture names; only uniformType
 * enters the unique id.
 */
using UnityEngine;


public class UniformTextureSetLoaderParam : BaseResourceParams
{
    public string uniformType;
    public Shader uniformShader;
    public string uniformTSNormal;
    public string uniformLookupLight;

    public UniformTextureSetLoaderParam()
    {
        resourceType = FootballResourceManager._TYPE_UNIFORM_TEXTURE_SET;
    }

    public override string GetUniqueId()
    {
        // Instances differing only in shader or texture names give the same id.
        return "UniformTextureSet_" + uniformType;
    }
    public override BaseResourceParams Clone()
    {
        // Shader is a reference type, so the clone shares the same Shader object rather than a
        // copy.
        return new UniformTextureSetLoaderParam()
        {
            uniformType = uniformType,
            uniformShader = uniformShader,
            uniformTSNormal = uniformTSNormal,
            uniformLookupLight = uniformLookupLight
        };
    }
    ~UniformTextureSetLoaderParam()
    {
        uniformShader = null;
    }
}
