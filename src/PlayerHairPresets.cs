/*
 * Hair preset list that, after base initialization, gives each HairPreset without a material its
 * own copy of hairMaterial.
 */
using UnityEngine;

public class PlayerHairPresets : PlayerMeshPresets
{
	public Material hairMaterial;

	override public void Init()
	{
		base.Init();
		GenerateMaterials();
	}
	
	private void GenerateMaterials()
	{
		for (int i = 0; i < presets.Length; i++)
		{
			HairPreset hPreset = (HairPreset)presets[i];

			if (hPreset.material == null)
			{
				hPreset.material = new Material(hairMaterial);
			}
		}
	}
}
