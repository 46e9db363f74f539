using UnityEngine;

using StaticConf;


/// <summary>
/// Tiny sample of how a debug page would interact with the debug menu framework.
/// </summary>
public class AnotherDebugPageSample : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Empty hooks, so attaching this component has no effect of its own.
	/// </summary>
	void OnDestroy(){
		
	}
}
