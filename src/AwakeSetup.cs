using UnityEngine;

//setta le eventuali cose che solo in Awake() devono essere settate. p.es. gli handler dei Tween di NGUI.
//poi si mette a disabled
public class AwakeSetup : MonoBehaviour {
	
	[SerializeField]
	private ShootTutorialAnimation dirAnim;
	
	void Awake() {
		// Disabled at once; the only work is the one-time handler registration.
		enabled = false;
		
		dirAnim.RegisterEventCompletedHandle();
	}
}
