using UnityEngine;

/// <summary>
/// This class is kind of janky because all prefabs created must persist through
/// Awake phase so that we don't accidentally destroy all of our debug menus, this
/// MonoBehaviour will get destroyed to ensure we don't accidentally create any memory
/// leaks.
/// </summary>
public class DebugMenu : MonoBehaviour {

	void Awake(){
		// Destroys the whole GameObject and its children on wake, unlike UIDebugCallback, which
		// removes only its own component.
		Destroy (this.gameObject);
	}

}
