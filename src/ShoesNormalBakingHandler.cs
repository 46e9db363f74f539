/*
 * Follows the same flow as the shirt normal bake and also uses ShirtNormalBakeParams, but writes
 * only the baked normal map and no atlas.
 */
using UnityEngine;
using System.IO;

public class ShoesNormalBakingHandler : BakingHandler 
{
	override public void OnBakeBegin (Texture[] masks, Texture[] normals, BakingSetting bakingSetting, BakeParams bakeParams)
	{
		ShirtNormalBakeParams bakingParams = bakeParams as ShirtNormalBakeParams;
		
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
        // The name comes from the mask at the same index OnBakeBegin bound, so a mask named boots
        // gives n_boots.png.
        string bakingName = SoccerBaker.Instance.GetMaskTexture(bakingParams.maskIndex).name;
        byte[] bytes = texture.EncodeToPNG();

        // File.WriteAllBytes overwrites any existing file with the same path.
        File.WriteAllBytes(StaticConf.Baking.NormalsPath + "/n_" + bakingName + ".png", bytes);
	}
}
