/*
 * A MonoBehaviour whose Start and Update methods are empty.
 */
using UnityEngine;

public class AudioClipsSetCreatorMenu : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
