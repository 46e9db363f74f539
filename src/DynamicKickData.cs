/*
 * One serializable kick entry: a clip with position, direction and time.
 */
using UnityEngine;

[System.Serializable]
public class DynamicKickData
{
	[SerializeField]
	public AnimationClip clip;
	[SerializeField]
	public Vector3 position;
	[SerializeField]
	public Vector3 direction;	
	[SerializeField]
	public float time;

}
