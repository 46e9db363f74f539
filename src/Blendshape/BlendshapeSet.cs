/*
 * Stores, as a Unity asset, a base mesh object, a list of target mesh objects, a list of group
 * names and a displacement container. GetMesh reads the shared mesh from a MeshFilter first and
 * falls back to a SkinnedMeshRenderer, giving null when neither exists; GetBaseMesh logs an error
 * in that case.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Blendshape
{
	public class BlendshapeSet : ScriptableObject
	{
		[SerializeField]
		private GameObject baseMeshGameObject;

		[SerializeField]
		private List<GameObject> targetMeshesGameObjects;

		[SerializeField]
		private List<string> groupsNames;

		[SerializeField]
		private DisplacementsContainer container;

		public BlendshapeSet ()
		{
			targetMeshesGameObjects = new List<GameObject> ();
		}

		public static BlendshapeSet Create ()
		{
			return CreateInstance<BlendshapeSet> ();
		}

		public DisplacementsContainer Container {
			get{ return container; }
			set{ container = value; }
		}

		public List<GameObject> TargetMeshesGameObjects {
			get{ return targetMeshesGameObjects; }
		}

		public String[] GroupsNames {
			// Returns a new array, so edits to it do not change the stored names.
			get{ return groupsNames.ToArray (); }
		}

		public GameObject BaseMesh {
			get{ return baseMeshGameObject; }
		}

		private static Mesh GetMesh (GameObject gameObject)
		{
			Mesh mesh = null;
			MeshFilter meshFilter = gameObject.GetComponent<MeshFilter> ();
			if (meshFilter == null) {
				SkinnedMeshRenderer skinnedMeshRenderer = gameObject.GetComponent<SkinnedMeshRenderer> ();
				if (skinnedMeshRenderer != null) {
					mesh = skinnedMeshRenderer.sharedMesh;
				}
			} else {
				mesh = meshFilter.sharedMesh;
			}
			return mesh;
		}

		private Mesh GetBaseMesh ()
		{
			Mesh mesh = GetMesh (baseMeshGameObject);
			if (mesh == null) {
				Debug.LogError ("base mesh has neither a Mesh Filter nor a Skinned Mesh Renderer component!");
			}
			return mesh;
		}

		public void AddGroupName (String groupName)
		{
			// Names stay unique on add, while Remove drops only the first match.
			if (!groupsNames.Contains (groupName)) {
				groupsNames.Add (groupName);
			}
		}

		public void RemoveGroupName (String groupName)
		{
			groupsNames.Remove (groupName);
		}

		public void ReplaceGroupName (String oldGroupName, String newGroupName)
		{
			int oldGroupIndex = groupsNames.IndexOf (oldGroupName);
			// An unknown old name appends the new one instead, without checking for duplicates.
			if (oldGroupIndex == -1) {
				groupsNames.Add (newGroupName);
			} else {
				groupsNames [oldGroupIndex] = newGroupName;
			}
		}
	}
}
