/*
 * Calls an assignable action from Unity's OnPostRender; it starts as an empty delegate.
 */
using UnityEngine;
using System;

public class DrawingOnPostRender : MonoBehaviour {
	static Action OnPostRender_Action;
	System.Action onPostRenderAction = delegate {};

	public System.Action OnPostRenderAction {
		set { onPostRenderAction = value; }
	}

	void OnPostRender() {
		onPostRenderAction ();
	}
}
