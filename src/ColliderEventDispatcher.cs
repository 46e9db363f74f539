using System;
using UnityEngine;

/// <summary>
/// Sits on a player's collider (the pelvis) and forwards its trigger and collision contacts to the
/// player. COLLISION_VALUE tells whether the ball should collide with this player.
/// </summary>
public class ColliderEventDispatcher : MonoBehaviour
{
	public event Action<Collider> OnTriggerEnterEvent;
	public event Action<Collider> OnCollisionEnterEvent;

	public bool COLLISION_VALUE;

	void OnTriggerEnter(Collider other)
	{
		if(OnTriggerEnterEvent != null) {
			OnTriggerEnterEvent(other);
		}
	}

	void OnCollisionEnter(Collision collisionInfo)
	{
		if(OnCollisionEnterEvent != null) {
			OnCollisionEnterEvent(collisionInfo.collider);
		}
	}
}
