/*
 * Describes a shoes texture picked by mask index and tinted by three colors, all of which enter
 * the unique id together with resourceType.
 */
using UnityEngine;

public class ShoesTextureLoaderParam : BaseResourceParams
{
    public int maskIndex;
    public Color color0;
    public Color color1;
    public Color color2;

    public ShoesTextureLoaderParam()
    {
        resourceType = FootballResourceManager._TYPE_PLAYER_SHOES_TEXTURE;
    }

    public override string GetUniqueId()
    {
        // maskIndex 2 with resourceType T gives "ShoesTexture_T_2_" followed by the three color
        // strings joined by "_".
        return "ShoesTexture_" + resourceType + "_" + maskIndex.ToString() + "_" + color0.ToString() + "_" + color1.ToString() + "_" + color2.ToString();
    }

    public override BaseResourceParams Clone()
    {
        return new ShoesTextureLoaderParam()
        {
            maskIndex = maskIndex,
            color0 = color0,
            color1 = color1,
            color2 = color2
        };
    }
}
