/*
 * Binds one mask and its texel sizes to the bake material, then after the bake writes the result,
 * and the setting's result texture when one is set, to PNG files named after that mask.
 */
using UnityEngine;
using System.IO;

public class ShirtNormalBakingHandler : BakingHandler 
{
	override public void OnBakeBegin (Texture[] masks, Texture[] normals, BakingSetting bakingSetting, BakeParams bakeParams)
	{
		ShirtNormalBakeParams bakingParams = bakeParams as ShirtNormalBakeParams;
		
		// maskIndex must be within the masks array, which ProcessQueue fills from SoccerBaker's
		// mask array.
		Vector2 pixelSize = new Vector2(1.0f / masks[bakingParams.maskIndex].width, 1.0f / masks[bakingParams.maskIndex].height);

		// always use height = 1x and width2^n to use the same shader to bake Shirt and Shoes
		Vector2 detailPixelSize = new Vector2(1.0f / 256, 1.0f / 256);

		bakingSetting.bakeMaterial.SetTexture ("_MaskTex", masks[bakingParams.maskIndex]);
		bakingSetting.bakeMaterial.SetVector("maskTexelSize" , pixelSize);
		bakingSetting.bakeMaterial.SetVector("detailTexelSize" , detailPixelSize);
	}
	
	public override void OnBakeComplete(BakingSetting bakingSetting, BakeParams bakeParams, Texture2D texture)
	{
        ShirtNormalBakeParams bakingParams = bakeParams as ShirtNormalBakeParams;
        string bakingName = SoccerBaker.Instance.GetMaskTexture(bakingParams.maskIndex).name;
        // EncodeToPNG needs a CPU-readable texture, so the setting must keep readableTexture on
        // for these writes.
        byte[] bytes = texture.EncodeToPNG();

        if (bakingSetting.resultTexture != null)
        {
            byte[] atlasBytes = bakingSetting.resultTexture.EncodeToPNG();
            File.WriteAllBytes(StaticConf.Baking.AtlasNormalsPath + "/atlas_" + bakingName+ ".png", atlasBytes);
        }
        File.WriteAllBytes(StaticConf.Baking.NormalsPath + "/n_" + bakingName + ".png", bytes);
	}
}
