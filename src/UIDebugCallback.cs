using UnityEngine;

/// <summary>
/// Provides the base for UIDebugButtonCallback, UIDebugButtonParamCallback and UIDebugLabelCallback. 
/// All items actually used with our debug framework inherit from one of these base classes.
/// </summary>
public abstract class UIDebugCallback : MonoBehaviour {

	/// <summary>
	/// This ensures that in any object this is added to at build time the component will 
	/// be destroyed, since the prefab is just their for debugging purposes. IF WE WANT to 
	/// ACTUALLY USE THIS LIKE A GUI WE SHOULD CHANGE THIS.
	/// </summary>
	void Awake(){ 
			// Removes only this component, not its GameObject, so other components on the object
			// keep running.
			Destroy (this);}
}
