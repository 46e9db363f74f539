using UnityEngine;

/// <summary>
/// Detects a one-finger (or mouse) swipe that starts on an object of the layer set by
/// SetLayerMask. swipeDirection holds the swipe's direction for the frame in which the finger is
/// lifted, and None on every other frame.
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

	public float minSwipeDistance = 30f;
	public Direction swipeDirection = Direction.None;

	private int layerMask = ~0;
	private bool pressed;
	private bool onTarget;
	private Vector3 startPosition;

	public void SetLayerMask(int layer)
	{
		layerMask = 1 << layer;
	}

	void Update()
	{
		swipeDirection = Direction.None;
		bool down = Input.GetMouseButton(0);
		Vector3 position = Input.mousePosition;

		if(down && !pressed) {
			startPosition = position;
			RaycastHit hit;
			onTarget = Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(position), out hit, float.MaxValue, layerMask);
		}
		else if(!down && pressed && onTarget) {
			Vector3 delta = position - startPosition;
			if(delta.magnitude >= minSwipeDistance) {
				if(Mathf.Abs(delta.y) >= Mathf.Abs(delta.x)) {
					swipeDirection = delta.y < 0 ? Direction.Down : Direction.Up;
				}
				else {
					swipeDirection = delta.x < 0 ? Direction.Left : Direction.Right;
				}
			}
			onTarget = false;
		}
		pressed = down;
	}
}
