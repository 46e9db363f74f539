/*
 * Spins the object about z by speed degrees each frame and pulses the texture's grey level between
 * minValue and maxValue.
 */
using UnityEngine;

public class RotationLoading : MonoBehaviour {
	public float speed;
	public float speedGlow;
	public UITexture texture;
	public float maxValue = .4f;
	public float minValue = .4f;
	private Color pulseColor = Color.white;

	void Start () 
	{
	
	}

	void Update () 
	{
		pulseColor.r = pulseColor.b = pulseColor.g = minValue + (maxValue - minValue) * Mathf.PingPong( Time.realtimeSinceStartup * speedGlow, 1.0f );
		pulseColor.a = 1.0f;
		texture.color = pulseColor;
		
		transform.Rotate( Vector3.forward * speed );
	}
}
