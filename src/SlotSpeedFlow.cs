using UnityEngine;

/// <summary>
/// Spins one slot machine reel: while enabled it scrolls the reel texture vertically, wrapping at
/// one full turn; SetOffset places the reel on a given symbol.
/// </summary>
public class SlotSpeedFlow : MonoBehaviour
{
	/// <summary>
	/// Turns per second.
	/// </summary>
	public float speed = 2.0f;

	private Vector2 offset = Vector2.zero;

	private void Update()
	{
		offset.y = Mathf.Repeat(offset.y + Time.deltaTime * speed, 1.0f);
		renderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
	}

	public void SetOffset(Vector2 newOffset)
	{
		offset = newOffset;
		renderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
	}
}
