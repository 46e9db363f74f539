/*
 * Animates two circle objects between an open and a closed rotation about Y, swapping which
 * renderers are visible. Open and Close set the target state and re-enable the component.
 * LateUpdate then steps toward that state each frame, and the component disables itself once the
 * first circle is within endTol. Restore only queues a reset of the lerp factors, which is applied
 * when a move completes.
 */
using UnityEngine;

public class BallSelectorController : MonoBehaviour
{
	[SerializeField]
	private bool open = false;
	
	public GameObject centerComponent;
	public GameObject circle_1;
	public GameObject circle_2;
	
	public float circle1OpenAngleDegY = 45;
	public float circle2OpenAngleDegY = -45;
	
	public float closeLerpFactor = 0.01f;
	public float openLerpFactor = 0.01f;
	
	public float endTol = 0.01f;
	
	private Quaternion circle1openRot;
	private Quaternion circle1closedRot;
	
	private Quaternion circle2openRot;
	private Quaternion circle2closedRot;
	
	private float originalCloseLerpFactor;
	private float originalOpenLerpFactor;
	
	private bool needToRestore;
	
	private float timer;
	
	public void Open()
	{
		open = true;
		this.enabled = true;
	}
	
	public void Close()
	{
		open = false;
		this.enabled = true;
	}
	
	public void Restore()
	{
		needToRestore = true;	
	}
	
	void Start () 
	{
		Init();
	}
	
	/// <summary>
	/// The rotations read at Start become the open pose, so the circles must start open. The closed
	/// pose adds the configured angle to each start Y: circle 1 at Y 10 with the default 45 closes
	/// at 55.
	/// </summary>
	private void Init()
	{
		circle1openRot = circle_1.transform.localRotation;
		circle2openRot = circle_2.transform.localRotation;
		
		Vector3 circle1crot = Vector3.up * (circle_1.transform.localRotation.eulerAngles.y + circle1OpenAngleDegY);
		Vector3 circle2crot = Vector3.up * (circle_2.transform.localRotation.eulerAngles.y - circle2OpenAngleDegY);
		
		circle1closedRot = Quaternion.Euler(circle1crot);
		circle2closedRot = Quaternion.Euler(circle2crot);
		
		originalCloseLerpFactor = closeLerpFactor;
		originalOpenLerpFactor = openLerpFactor;
	}

	void LateUpdate () {
		if(open)
			OpenSelector();
		else
			CloseSelector();
		
		timer += Time.deltaTime;
	}
	
	public void OpenSelector()
	{
		centerComponent.renderer.enabled = false;
		
		float deltaY = Mathf.Abs(circle_1.transform.localRotation.y - circle1openRot.y);
		
		// Each frame covers a fixed fraction of the remaining rotation, so the motion eases out
		// and its speed depends on frame rate. Only the first circle's y component decides when to
		// stop.
		if(deltaY > endTol)
		{
			Quaternion newCircle1Rot = Quaternion.Slerp(circle_1.transform.localRotation, circle1openRot, openLerpFactor);
			Quaternion newCircle2Rot = Quaternion.Slerp(circle_2.transform.localRotation, circle2openRot, openLerpFactor);
			
			circle_1.transform.localRotation = newCircle1Rot;
			circle_2.transform.localRotation = newCircle2Rot;
		}
		else
		{
			// Fully open leaves all three renderers hidden, because the center was already turned
			// off on the first step.
			circle_1.renderer.enabled = false;
			circle_2.renderer.enabled = false;
			enabled = false;
			if(needToRestore)
				ExecuteRestore();
		}
	}
	
	public void CloseSelector()
	{		
		circle_1.renderer.enabled = true;
		circle_2.renderer.enabled = true;
		
		float deltaY = Mathf.Abs(circle_1.transform.localRotation.y - circle1closedRot.y);
		
		if(deltaY > endTol)
		{
			Quaternion newCircle1Rot = Quaternion.Lerp(circle_1.transform.localRotation, circle1closedRot, closeLerpFactor);
			Quaternion newCircle2Rot = Quaternion.Lerp(circle_2.transform.localRotation, circle2closedRot, closeLerpFactor);
			
			circle_1.transform.localRotation = newCircle1Rot;
			circle_2.transform.localRotation = newCircle2Rot;
		}
		else
		{
			// The center reappears only after the circles finish closing, while the circles are
			// shown from the first step.
			centerComponent.renderer.enabled = true;
			enabled = false;
			
			if(needToRestore)
				ExecuteRestore();
		}
	}
	
	private void ExecuteRestore()
	{
		closeLerpFactor = originalCloseLerpFactor;
		openLerpFactor = originalOpenLerpFactor;
		needToRestore = false;
	}
}
