using UnityEngine;

public class KillApp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyUp fires once, when Escape is released.
		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.Quit();
		}
	}
}
