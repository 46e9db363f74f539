/*
 * Removes its own GameObject as soon as it wakes.
 */
using UnityEngine;

public class VersionInitializer : MonoBehaviour {
	[SerializeField]
    private GameObject versionVisualizer;
	
	void Awake () {
		Destroy(this.gameObject);
	}
}
