/*
 * A mesh preset that also carries a hair texture and material.
 */
using UnityEngine;

public class HairPreset : MeshPreset {
	public Texture2D texture;
	[HideInInspector]
	public Material material;
}
