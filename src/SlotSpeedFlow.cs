using UnityEngine;

/// <summary>
/// Spins a slot machine reel: while enabled, the reel's texture scrolls along v at speed (texture
/// heights per second). SetOffset puts the reel on a chosen symbol.
/// </summary>
public class SlotSpeedFlow : MonoBehaviour
{
	public float speed = 2f;

	private Material reelMaterial;

	void Awake()
	{
		reelMaterial = GetComponent<Renderer>().material;
	}

	void Update()
	{
		Vector2 offset = reelMaterial.mainTextureOffset;
		offset.y = Mathf.Repeat(offset.y + speed * Time.deltaTime, 1f);
		reelMaterial.mainTextureOffset = offset;
	}

	public void SetOffset(Vector2 offset)
	{
		reelMaterial.mainTextureOffset = offset;
	}
}
