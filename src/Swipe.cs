using UnityEngine;

/// <summary>
/// Recognises a swipe of the pointer that starts on a collider of the chosen layer. swipeDirection
/// reports the direction in the frame the swipe passes minLength pixels, and None otherwise.
/// </summary>
public class Swipe : MonoBehaviour
{
	public enum Direction
	{
		None,
		Up,
		Down,
		Left,
		Right
	}

	public float minLength = 50f;

	[HideInInspector]
	public Direction swipeDirection = Direction.None;

	private int layerMask = ~0;
	private bool pressed;
	private bool finished;
	private Vector3 startPosition;

	/// <summary>
	/// Takes a layer number, as LayerMask.NameToLayer gives it.
	/// </summary>
	public void SetLayerMask(int layer)
	{
		layerMask = 1 << layer;
	}

	private void Update()
	{
		swipeDirection = Direction.None;

		if (!Input.GetMouseButton(0))
		{
			pressed = false;
			return;
		}

		Vector3 position = Input.mousePosition;
		if (!pressed)
		{
			// A press counts only when it starts on the layer's colliders.
			pressed = true;
			RaycastHit hit;
			finished = Camera.main == null || !Physics.Raycast(Camera.main.ScreenPointToRay(position), out hit, Mathf.Infinity, layerMask);
			startPosition = position;
			return;
		}

		if (finished)
			return;

		Vector3 delta = position - startPosition;
		if (delta.magnitude < minLength)
			return;

		// One swipe per press.
		finished = true;
		if (Mathf.Abs(delta.y) >= Mathf.Abs(delta.x))
			swipeDirection = delta.y < 0f ? Direction.Down : Direction.Up;
		else
			swipeDirection = delta.x < 0f ? Direction.Left : Direction.Right;
	}
}
