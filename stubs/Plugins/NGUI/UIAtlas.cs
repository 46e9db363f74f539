// Stand-in for NGUI: UIAtlas, the material (and so the texture) that sprites are cut from; it may point to a replacement atlas.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;

	public UIAtlas replacement;

	public Material spriteMaterial
	{
		get { return replacement != null ? replacement.spriteMaterial : material; }
		set
		{
			if (replacement != null)
				replacement.spriteMaterial = value;
			else
				material = value;
		}
	}
}
