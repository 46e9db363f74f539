/*
 * Scrolls the material's main texture vertically one tilingOffset step at a time, pausing idleTime
 * seconds between steps. Each Update advances the offset, ends a step once offsetIncreased reaches
 * tilingOffset, counts idle time, then clamps offset to the current step's window before applying
 * it.
 */
using UnityEngine;

public class AdvertismentAnim : MonoBehaviour {
	private float idleTimeCounter = 0.0f;
	private float lastOffset = 0.0f;
	private float isMoving = 0.0f;
	private float offset = 0.0f;
	private float offsetIncreased = 0.0f;
	public float speed = 0.5f;
	public float idleTime = 3.0f;
	public float tilingOffset = 0.25f;
	
	public float TilingOffset
	{
		set { tilingOffset = Mathf.Clamp(value, 0.0f, 1.0f);}
	}
	
	private void Update() {
		CalculateMovement();
		CheckMovementStopConditions();
		ManageIdleTime ();
		offset = Mathf.Clamp(offset, lastOffset, lastOffset + tilingOffset);

		renderer.sharedMaterial.SetTextureOffset ("_MainTex", new Vector2(0, offset ));
	}
	
	private void CalculateMovement()
	{
		if(Time.timeScale>0)
		{
			// Dividing by timeScale keeps the pace in unscaled seconds, and isMoving (0 or 1)
			// zeroes motion while idle. With speed 0.5 and tilingOffset 0.25 the offset grows
			// 0.125 per second, so a step takes 2 seconds.
			float offsetValue =  Time.deltaTime * speed * tilingOffset / Time.timeScale * isMoving;
			offset += offsetValue;
			offsetIncreased += offsetValue;
		}
	}
	
	private void CheckMovementStopConditions()
	{
		if(offset >= 1.0f - MATH_CONSTANT.FLOAT_EPSILON)
		{
			offset = 0;
			lastOffset = 0;
			offsetIncreased = tilingOffset;
		}
		
		if( offsetIncreased >= tilingOffset - MATH_CONSTANT.FLOAT_EPSILON)
		{	
			isMoving = 0.0f;
			offsetIncreased = 0.0f;
		}
	}
	
	private void ManageIdleTime()
	{
		if(Time.timeScale>0)
		{
			if(idleTimeCounter >= idleTime - MATH_CONSTANT.FLOAT_EPSILON)
			{
				isMoving = 1.0f;
				lastOffset = offset;
				idleTimeCounter = 0.0f;
			}

			idleTimeCounter += (Time.deltaTime / Time.timeScale) * (1 - isMoving);
		}
	}
}
