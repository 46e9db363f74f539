/*
 * Describes a ball texture set request: the ball type alone forms the unique id, while the shader
 * is carried along through Clone without affecting the id.
 */
using UnityEngine;

public class BallTextureSetLoaderParam : BaseResourceParams
{
    public string ballType;
    public Shader ballShader;

    public BallTextureSetLoaderParam()
    {
        resourceType = FootballResourceManager._TYPE_BALL_TEXTURE_SET;
    }

    public override string GetUniqueId()
    {
        // Two instances with the same ballType but different shaders give the same id, e.g. "red"
        // gives "BallTextureSet_red".
        return "BallTextureSet_" + ballType;
    }

    public override BaseResourceParams Clone()
    {
        return new BallTextureSetLoaderParam()
        {
            ballType = ballType,
            ballShader = ballShader
        };
    }

    ~BallTextureSetLoaderParam()
    {
        ballShader = null;
    }
}
