/*
 * Copies renderQueue onto the shared material when the object wakes.
 */
using UnityEngine;

public class RenderQueue : MonoBehaviour {
	public int renderQueue;

	void Awake () {
		ApplyRenderQueue();
	}

	public void ApplyRenderQueue () {
		renderer.sharedMaterial.renderQueue = renderQueue;
	}
}
