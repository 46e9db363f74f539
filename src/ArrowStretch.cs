/*
 * Scales an arrow's tail along local z, moves its head to match and tints both planes from a
 * gradient sampled at the normalized scale.
 */
using UnityEngine;
public class ArrowStretch: MonoBehaviour {
	[SerializeField] private Transform head;
	[SerializeField] private Transform tail;
	[SerializeField] private Renderer headPlane;
	[SerializeField] private Renderer tailPlane;
	[SerializeField] private float headOffset = 0.5f;
	[SerializeField] private Gradient color;
	public void Strech(float scale, float normalizedScale){
		this.tail.localScale = Vector3.right + Vector3.up + Vector3.forward * scale;
		// E.g. scale 2 with headOffset 0.5 puts the head at z = 6.5.
		this.head.localPosition = Vector3.forward * (scale * 3f + this.headOffset);

		// Setting sharedMaterial recolors every renderer that shares that material.
		this.tailPlane.sharedMaterial.color = this.color.Evaluate(normalizedScale);
		this.headPlane.sharedMaterial.color = this.color.Evaluate(normalizedScale);
		
	}
}
