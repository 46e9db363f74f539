/*
 * Holds only inspector-set data: per-renderer LOD mesh arrays, an animation, a target object, a
 * root bone and a clip.
 */
using System;
using UnityEngine;

public class SkinnedLodMeshCombiner : MonoBehaviour {

	[Serializable]
	public class MeshLod
	{
		public Mesh[] lods;
		public SkinnedMeshRenderer renderRef;
	}
	
	public MeshLod[] meshes;
	public bool upperRight = false;

	public Animation anim;
	public GameObject objectToCobine;
	public Transform rootBone;
	public AnimationClip clipToPost;
}
