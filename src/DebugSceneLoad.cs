using UnityEngine;
using StaticConf;

/// <summary>
/// Puts an object in the debug scene which will not delete on load.
///
/// Must be added to the initial loading scene of any game with this debug menu
/// done as a side effect so that the first place that game loads has this 
/// MB on it so that the persistent objects will always be placed in the scene.
/// 
/// </summary>
public class DebugSceneLoad : MonoBehaviour {
	
	private static DebugSceneLoad instance;
	
	// Use this for initialization
	void Start () {
		// The first instance to run Start survives scene loads, and later copies destroy their
		// whole GameObject. Unity's == reports a destroyed object as null, so a new copy takes
		// over once the kept one is gone.
		if (instance != null) {
			Debug.Log("Duplicated DebugSceneLoadDebug");
			Destroy(gameObject); //already created
		}else{ //create it for the first and last time
			instance = this;
            // DontDestroyOnLoad applies to root GameObjects, so this object has to stay at the
            // root.
            DontDestroyOnLoad(gameObject);
		}
	}
        
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnDestroy(){
		
	}
}
