/*
 * Fills the setting's text meshes from a NameBakeParams before the name baker renders them, and
 * compresses the result afterwards according to the setting.
 */
using UnityEngine;

public class NameBakingHandler : BakingHandler 
{
	public override void OnBakeBegin (Texture[] masks, Texture[] normals, BakingSetting bakingSetting, BakeParams bakeParams)
	{
		// The cast yields null for any other parameter type, and the next line then throws.
		NameBakeParams bakingParams = bakeParams as NameBakeParams;
		// The setting needs at least six text meshes: 0–2 show the name and 3–5 show the number,
		// while 0 and 3 take the font colour and the others take the outline colour.
		bakingSetting.textMeshes[0].text = bakingParams.name;
		bakingSetting.textMeshes[1].text = bakingParams.name;
		bakingSetting.textMeshes[2].text = bakingParams.name;
		bakingSetting.textMeshes[3].text = bakingParams.number;
		bakingSetting.textMeshes[4].text = bakingParams.number;
		bakingSetting.textMeshes[5].text = bakingParams.number;
			
		bakingSetting.textMeshes[0].color = bakingParams.fontColor;
		bakingSetting.textMeshes[1].color = bakingParams.outlineColor;
		bakingSetting.textMeshes[2].color = bakingParams.outlineColor;
		bakingSetting.textMeshes[3].color = bakingParams.fontColor;
		bakingSetting.textMeshes[4].color = bakingParams.outlineColor;
		bakingSetting.textMeshes[5].color = bakingParams.outlineColor;
		
		// ProcessQueue reads clearColor after this call, so the background colour becomes the
		// render's clear colour.
		bakingSetting.clearColor = bakingParams.backgroundColor;
	}

    public override void OnBakeComplete(BakingSetting bakingSetting, BakeParams bakeParams, Texture2D texture)
    {
        // Compress's argument is the high-quality flag, so Low requests higher-quality compression
        // than High, and None leaves the texture as it was read back.
        if (bakingSetting.compression == BakingSetting.TextureCompression.High)
        {
            texture.Compress(false);
        }
        else if (bakingSetting.compression == BakingSetting.TextureCompression.Low)
        {
            texture.Compress(true);
        }
    }
}
