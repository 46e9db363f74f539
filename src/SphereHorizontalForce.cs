/*
 * After a kick, pushes the ball along its right axis on each physics step until it lands. Awake
 * disables the component, so it runs only once other code enables it. A collision after Kicked is
 * set stops the push and clears both flags.
 */
using UnityEngine;

public class SphereHorizontalForce : MonoBehaviour {

  private bool kicked = false, landed = false;
  private float force = 2f;
  private Vector3 vDirection = Vector3.zero;

  public float Force{
    set{
      force = value;
    }
    get{
      return force;
    }
  }

  public bool Kicked{
    set{
      kicked = value;
    }
  }

	// Use this for initialization
	void Awake(){
		this.enabled = false;
	}

  void OnCollisionEnter(Collision collision){
    if(kicked){
      Debug.Log("landed");
      landed = true;
    }
    Debug.Log("Ball collided with "+collision.gameObject.name);
  }

  void OnEnable () {
    // Takes the absolute value of each component of transform.right, so a right axis of (-0.6, 0,
    // 0.8) gives (0.6, 0, 0.8) and the push never points along a negative axis.
    vDirection = Vector3.right * Mathf.Abs(transform.right.x) + Vector3.up * Mathf.Abs(transform.right.y) + Vector3.forward * Mathf.Abs(transform.right.z);
    Debug.Log("Vdirection :"+vDirection);
    Debug.Log("Force :"+force);
    Debug.Log("Vdirection * force: "+vDirection*force);
  }

  void OnDisable(){
    vDirection = Vector3.zero;
  }

  void FixedUpdate () {
    if(landed){
      this.enabled = false;
      landed = false;
      kicked = false;
      Debug.Log("Stop horizontal force");
    }else{
      // ForceMode.Acceleration ignores the body's mass.
      transform.rigidbody.AddForce(vDirection * force,ForceMode.Acceleration);
    }
  }
}
