/*
 * When a Ball-tagged collider enters while the net is disabled, starts the net's impulse from the
 * ball's position and velocity.
 */
using UnityEngine;

public class GoalCollider : MonoBehaviour {

	public SoccerNet net;

	void OnTriggerEnter(Collider other) {
		if(!net.enabled && other.tag == "Ball") {
			net.StartImpulse(other.transform.position, other.rigidbody.velocity);
		}
	}
}
