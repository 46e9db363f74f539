/*
 * Loops a selection marker on the geometry child, optionally following another transform at height
 * 2. Time runs at double speed, so each of the four phases (grow, lift with a half turn, finish
 * the turn while flattening, hide) lasts about half a second. After that the marker stays hidden
 * until animationTime passes loopTimeOut, about 2.5 seconds, and then the loop restarts.
 */
using UnityEngine;


public class MateSelector : MonoBehaviour 
{
	const string shiningUniform = "_Shining";
	const float loopTimeOut = 5.0f;
	static AnimationCurve smoothCurve = AnimationCurve.EaseInOut(0,0,1,1);
	
	private Transform parentedTransform = null;
	public Transform geometry;
	
	private float animationTime;
	private int animationState;
	
	public void SetParentTransform(Transform parentTransform)
	{
		parentedTransform = parentTransform;	
	}
	
	void Start()
	{
		Reset();
	}
	
	/// <summary>
	/// Start calls this, and it clears the followed transform, so SetParentTransform only sticks
	/// when it is called after Start.
	/// </summary>
	public void Reset()
	{
		animationTime = 0;
		animationState = 0;		
		parentedTransform = null;		
	}
		
	// Update is called once per frame
	void Update () 
	{
		if (parentedTransform != null)
		{
			Vector3 pos = parentedTransform.position;
			pos.y = 2.0f;
			transform.position = pos;
		}
		animationTime += Time.deltaTime*2;
		
		// The sine of animationTime times pi rises from 0 to 1 at 0.5 and falls back to 0 at 1, so
		// the marker bobs once in each phase.
		float normalizedAnimationTime = smoothCurve.Evaluate(Mathf.Sin(animationTime*Mathf.PI));
		
		switch (animationState)
		{
		case 0:
			geometry.localRotation = Quaternion.Euler(270,0,45);
			geometry.position = transform.position+Vector3.up*normalizedAnimationTime*transform.localScale.x;
			geometry.localScale = Vector3.forward*(1.0f-animationTime*0.5f+normalizedAnimationTime*0.1f)+Vector3.right*(animationTime+normalizedAnimationTime)*0.5f+Vector3.up*(animationTime+normalizedAnimationTime)*0.5f;
			break;
		case 1:
			geometry.position = transform.position+Vector3.up*normalizedAnimationTime*2.0f*transform.localScale.x;
			// Curve input 0 to 0.5 maps to 0 to 180 degrees here, and case 2 continues from 180 to
			// 360, giving one eased full turn.
			geometry.localRotation = Quaternion.Euler(270,0,45+Mathf.Lerp(0,360,smoothCurve.Evaluate(animationTime*0.5f)));
			
			break;
		case 2:
			geometry.localRotation = Quaternion.Euler(270,0,45+Mathf.Lerp(0,360,smoothCurve.Evaluate(animationTime*0.5f+0.5f)));
			geometry.position = transform.position+Vector3.up*normalizedAnimationTime*transform.localScale.x;
			float close = 0.5f;
			geometry.localScale = Vector3.forward*(0.5f-animationTime*close+normalizedAnimationTime*0.25f)+Vector3.right*(1.0f-animationTime*close-normalizedAnimationTime*0.25f)*0.5f+Vector3.up*(1.0f-animationTime*close-normalizedAnimationTime*0.25f)*0.5f;
			break;
		case 3:
			geometry.localScale = Vector3.zero;
			break;
		}
		if (animationState>3)
		{
			if (animationTime>loopTimeOut)
			{
				animationTime = 0;
				animationState = 0;
			}
		}
		else if (animationTime>1.0f)
		{
			animationTime = 0;
			animationState++;
		}
		// Writing to sharedMaterial changes every object that uses this material. The glow runs
		// from 1 to 1.6 as the bob peaks.
		geometry.renderer.sharedMaterial.SetFloat(shiningUniform,1.0f+normalizedAnimationTime*normalizedAnimationTime*0.6f);	
	}
}
