/*
 * Animates a mesh from its current vertices toward a target vertex array over a set time, calling
 * the native blend each frame. Init must run first to cache the vertex count and allocate the
 * output buffer; BlendToShape then snapshots the current vertices, sets a countdown from 1 and
 * enables the component so Update drives it. Update lowers the countdown, maps it through the
 * chosen interpolation function, blends, and writes the result into the mesh until the countdown
 * hits 0, then raises OnBlendShapeEnd and disables itself.
 */
using System;
using UnityEngine;

namespace Blendshape
{
	public class Blendshaper : MonoBehaviour
	{
		public enum MeshTargetMode
		{
			FixedMesh = 1,
			DynamicMeshOnRenderer = 2
		}

		public enum BlendShapeEndReason
		{
			CompletedBlend = 1,
			Stopped = 2
		}

		public delegate float InterpolationTimeToShape (float timeInterpolation);

		[SerializeField]
		private GameObject targetGameObject;

		private Mesh targetMesh;
		[SerializeField]
		private SkinnedMeshRenderer targetRenderer;
		private int verticesCount;
		private Vector3[] newVertices;
		private Vector3[] startVertices;
		private Vector3[] endVertices;
		float timeInterpolation;
		float shapeInterpolation;
		private float blendShapeTransitionSpeed = 0.1f;
		public MeshTargetMode meshTargetMode = MeshTargetMode.DynamicMeshOnRenderer;
		public Action<BlendShapeEndReason> OnBlendShapeEnd;
		public Action OnBlendShapeChangedTarget;
		private int meshInstanceId;
		private bool initialized = false;
		private InterpolationTimeToShape interpolationFunction = null;

		public float BlendShapeTransitionSpeed {
			get{ return blendShapeTransitionSpeed; }
			set{ blendShapeTransitionSpeed = value; }
		}

		void Awake ()
		{
			enabled = false;
			if (!BSPlugin.IsInitialized) {
				BSPlugin.Init ();
			}
		}

		Mesh MeshTarget {
			// In DynamicMeshOnRenderer mode the renderer's current shared mesh is read on each
			// access, so swapping it redirects the blend; FixedMesh keeps the mesh captured at
			// Init.
			get { return meshTargetMode == MeshTargetMode.FixedMesh ? targetMesh : targetRenderer.sharedMesh; }
		}

		public void Init ()
		{
			if (!initialized) {
				if (meshTargetMode == MeshTargetMode.FixedMesh) {
					targetMesh = targetRenderer.sharedMesh;
				}
				verticesCount = MeshTarget.vertexCount;
				newVertices = new Vector3[verticesCount];
				targetRenderer.sharedMesh.MarkDynamic ();
				meshInstanceId = targetRenderer.sharedMesh.GetInstanceID ();
				initialized = true;
			}
		}

		public void TargetRendererMeshChanged ()
		{
			targetRenderer.sharedMesh.MarkDynamic ();
			meshInstanceId = targetRenderer.sharedMesh.GetInstanceID ();
		}

		void Update ()
		{
			bool end = false;
			if (timeInterpolation > 0) {
				// With a time of 2 the speed is 0.5, so after half a second the countdown is 0.75;
				// a time of 0 makes the speed infinite and the blend ends on the next frame.
				timeInterpolation -= blendShapeTransitionSpeed * Time.deltaTime;
				if (timeInterpolation <= 0) {
					timeInterpolation = 0;
					end = true;
				}
				shapeInterpolation = interpolationFunction.Invoke (timeInterpolation);
				PerformBlendshape ();
			}
			if (end) {
				endVertices = null;
				if (OnBlendShapeEnd != null) {
					OnBlendShapeEnd.Invoke (BlendShapeEndReason.CompletedBlend);
				}
				enabled = false;
			}
		}

		private void PerformBlendshape ()
		{
			BSPlugin.BlendShapeProcedure (startVertices, endVertices, newVertices, shapeInterpolation);
			// Only vertices are written here; normals and bounds are recalculated only by
			// SetImmediateShape.
			MeshTarget.vertices = newVertices;
		}

		float LinearInterpolation (float timeInterpolation)
		{
			return timeInterpolation;
		}

		public void BlendToShape (Vector3[] endVertices, float time)
		{
			blendShapeTransitionSpeed = 1 / time;
			interpolationFunction = LinearInterpolation;
			DoBlendToShape (endVertices);
		}

		public void BlendToShape (Vector3[] endVertices, float time, InterpolationTimeToShape interpolationFunction)
		{
			blendShapeTransitionSpeed = 1 / time;
			this.interpolationFunction = interpolationFunction;
			DoBlendToShape (endVertices);
		}

		private void DoBlendToShape (Vector3[] endVertices)
		{
			this.endVertices = endVertices;
			// Starting from the mesh's current vertices lets a new target take over mid-blend
			// without a jump.
			startVertices = MeshTarget.vertices;
			timeInterpolation = 1;
			bool alreadyEnabled;
			if (enabled) {
				alreadyEnabled = true;
			} else {
				alreadyEnabled = false;
			}
			enabled = true;
			// Changing target during a running blend raises OnBlendShapeChangedTarget instead of
			// any end event.
			if (alreadyEnabled) {
				if (OnBlendShapeChangedTarget != null) {
					OnBlendShapeChangedTarget.Invoke ();
				}
			}
		}

		public void StopBlendshape ()
		{
			if (enabled) {
				endVertices = null;
				enabled = false;
				if (OnBlendShapeEnd != null) {
					OnBlendShapeEnd.Invoke (BlendShapeEndReason.Stopped);
				}
				enabled = false;
			}
		}

		public void SetImmediateShape (Vector3[] newShapeVertices)
		{
			StopBlendshape ();
			MeshTarget.vertices = newShapeVertices;
			MeshTarget.RecalculateNormals ();
			MeshTarget.RecalculateBounds ();
		}

		void OnDestroy ()
		{
			targetMesh = null;
			startVertices = null;
			endVertices = null;
		}
	}
}
