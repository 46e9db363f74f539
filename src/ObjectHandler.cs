/*
 * Moves and turns a transform from 2D input: panning across the horizontal plane, lifting along
 * world up, free yaw and pitch clamped to [minimumY, maximumY].
 */
using UnityEngine;

[System.Serializable]
public class ObjectHandler
{
	private Transform objectHandled;
	public float sensibilityMovementRightLeft = 1f;
	public float sensibilityMovementUpDown = 1f;
	
	public float sensibilityRotationVertical = 1f;
	public float sensibilityRotationHorizontal = 1f;
	private float rotationY = 0f;
	
	public float minimumY = -60f;
	public float maximumY = 60f;
	
	public ObjectHandler(Transform obj)
	{
		// DeltaAngle below brings euler x into a signed range, so an x angle of 350 seeds
		// rotationY with 10.
		objectHandled = obj;
		// Seeds the pitch from the current x angle. The constructor then overrides the field
		// defaults.
		rotationY = -Mathf.DeltaAngle(0f, objectHandled.localEulerAngles.x);
		sensibilityMovementRightLeft = 0.1f;
		sensibilityMovementUpDown = 0.2f;
		sensibilityRotationVertical = 1.5f;
		sensibilityRotationHorizontal = 1.5f;
		minimumY = -90f;
		maximumY = 90f;
	}
	
	public void HandleTraslationRightLeft(Vector2 dir)
	{
		Debug.DrawRay(this.objectHandled.position, Vector3.Cross(this.objectHandled.right, Vector3.up).normalized);
		// x moves along the object's right and y along right × up, which stays horizontal; both
		// use the right-left sensitivity.
		this.objectHandled.localPosition += this.objectHandled.right * dir.x * this.sensibilityMovementRightLeft +
			Vector3.Cross(this.objectHandled.right, Vector3.up).normalized * dir.y * this.sensibilityMovementRightLeft;
	}
	
	public void HandleRotation(Vector2 dir)
	{
		rotationY += dir.y * this.sensibilityRotationVertical;
		rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
		// Pitch is rebuilt from the clamped rotationY and negated, yaw adds to the current angle
		// without limit, and roll is set to 0.
		this.objectHandled.localEulerAngles = -Vector3.right * rotationY + Vector3.up * (this.objectHandled.localEulerAngles.y + dir.x * this.sensibilityRotationHorizontal);
	}
	
	public void HandleTraslationUpDown(Vector2 dir)
	{
		this.objectHandled.localPosition += Vector3.up * dir.y * this.sensibilityMovementUpDown;
	}

	~ObjectHandler()
	{
		this.objectHandled = null;
	}
}
