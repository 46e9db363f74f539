/*
 * Loads the mask, colours and texel size into the bake material and points the setting's result
 * texture at the request's atlas; after the bake it compresses the texture and clears both again.
 */
using UnityEngine;

public class ShirtBakingHandler : BakingHandler 
{
	public override void OnBakeBegin (Texture[] masks, Texture[] normals, BakingSetting bakingSetting, BakeParams bakeParams)
	{
		ShirtBakeParams bakingParams = bakeParams as ShirtBakeParams;
		// This is the size of one mask texel in UV units, for example 1/512 = 0.001953125 for a
		// 512-wide mask.
		Vector2 pixelSize = new Vector2(1.0f / bakingParams.mask.width, 1.0f / bakingParams.mask.height);
			
		bakingSetting.bakeMaterial.SetTexture ("_MaskTex", bakingParams.mask);
		bakingSetting.bakeMaterial.SetColor ("color0", bakingParams.color0);
		bakingSetting.bakeMaterial.SetColor ("color1", bakingParams.color1);
		bakingSetting.bakeMaterial.SetColor ("color2", bakingParams.color2);
		bakingSetting.bakeMaterial.SetVector("pixelSize" , pixelSize);
			
		// A non-null atlas makes TextureBaker also paste the bake into it, while a null atlas
		// leaves the plain read-back path.
		bakingSetting.resultTexture = bakingParams.atlas;
	}

    public override void OnBakeComplete(BakingSetting bakingSetting, BakeParams bakeParams, Texture2D texture)
    {
        if (bakingSetting.compression == BakingSetting.TextureCompression.High)
        {
            texture.Compress(false);
        }
        else if (bakingSetting.compression == BakingSetting.TextureCompression.Low)
        {
            texture.Compress(true);
        }
        // This clears what OnBakeBegin set, so the shared setting and material keep no reference
        // to this request's mask or atlas.
        bakingSetting.bakeMaterial.SetTexture("_MaskTex", null);
        bakingSetting.resultTexture = null;
    }

}
