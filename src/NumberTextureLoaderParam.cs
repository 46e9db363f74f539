/*
 * Describes a player number texture made from a name, a number and three colors; all five feed the
 * unique id, so changing any of them gives a different id.
 */
using UnityEngine;

public class NumberTextureLoaderParam : BaseResourceParams
{
    public string name;
    public string number;
    public Color fontColor;
    public Color outlineColor;
    public Color backgroundColor;

    public NumberTextureLoaderParam()
    {
        resourceType = FootballResourceManager._TYPE_PLAYER_NUMBER_TEXTURE;
    }

    public override string GetUniqueId()
    {
        // GenerateUniqueId joins the parts with "_", giving "NumberTexture_" then name, number and
        // the three color strings in that order.
        return GenerateUniqueId("NumberTexture", name, number, fontColor.ToString(), outlineColor.ToString(), backgroundColor.ToString());
    }

    public override BaseResourceParams Clone()
    {
        return new NumberTextureLoaderParam()
        {
            name = name,
            number = number,
            fontColor = fontColor,
            outlineColor = outlineColor,
            backgroundColor = backgroundColor
        };
    }
}
