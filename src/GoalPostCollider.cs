/*
 * Vibrates the device whenever something enters this object's trigger or collides with it.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class GoalPostCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
    enabled = false;
	}

	void OnTriggerEnter(Collider other) {
    Vibration.Vibrate();
	}

	void OnCollisionEnter(Collision collision) {
    Vibration.Vibrate();
  }
}
