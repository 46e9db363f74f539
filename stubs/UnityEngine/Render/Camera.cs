// Stand-in for the Unity engine: Camera. Nothing is drawn; the camera keeps its fields and
// computes projections (world <-> screen/viewport, screen rays) from its transform, fields and
// projection matrix.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> s_Cameras = new List<Camera>();

		float m_Aspect = -1f;
		Matrix4x4 m_Projection;
		bool m_CustomProjection;

		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;

		public Camera()
		{
			s_Cameras.Add(this);
		}

		// The enabled camera tagged "MainCamera" (the first one made).
		public static Camera main
		{
			get
			{
				s_Cameras.RemoveAll(c => c == null);
				foreach (Camera c in s_Cameras)
				{
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.CompareTag("MainCamera"))
						return c;
				}
				return null;
			}
		}

		int pixelWidth
		{
			get { return targetTexture != null ? targetTexture.width : Screen.width; }
		}

		int pixelHeight
		{
			get { return targetTexture != null ? targetTexture.height : Screen.height; }
		}

		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); }
			set { m_Aspect = value; }
		}

		// Perspective from the fields, unless the game set its own matrix.
		public Matrix4x4 projectionMatrix
		{
			get { return m_CustomProjection ? m_Projection : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
			set { m_Projection = value; m_CustomProjection = true; }
		}

		// World to camera space; like Unity's, camera space looks down -z.
		Matrix4x4 worldToCameraMatrix
		{
			get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
		}

		public void Render()
		{
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = worldToCameraMatrix.MultiplyPoint(position);
			Vector4 clip = projectionMatrix * new Vector4(v.x, v.y, v.z, 1f);
			if (clip.w == 0f)
				return new Vector3(0.5f, 0.5f, -v.z);
			return new Vector3((clip.x / clip.w + 1f) * 0.5f, (clip.y / clip.w + 1f) * 0.5f, -v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		// The point of the viewport position's line of sight that lies position.z in front of the camera.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Matrix4x4 unproject = projectionMatrix.inverse;
			float nx = position.x * 2f - 1f;
			float ny = position.y * 2f - 1f;
			Vector3 a = unproject.MultiplyPoint(new Vector3(nx, ny, -1f));
			Vector3 b = unproject.MultiplyPoint(new Vector3(nx, ny, 1f));
			float t = b.z != a.z ? (-position.z - a.z) / (b.z - a.z) : 0f;
			Vector3 local = a + (b - a) * t;
			return worldToCameraMatrix.inverse.MultiplyPoint(local);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
		}

		Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
		}

		// From the near plane through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 further = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane + 1f));
			return new Ray(near, further - near);
		}
	}
}
