/*
 * Holds a scene-wide external force, zero by default, and a light direction.
 */
using UnityEngine;

public class GlobalEnvironmentSettings : MonoBehaviour
{
	public Vector3 externalForce = Vector3.zero;
	public Vector3 lightDirection;
}
