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

		// Draws nothing; the enabled scripts on the camera's object get OnPreRender and OnPostRender, as around a render.
		public void Render()
		{
			foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
			{
				if (!mb.isActiveAndEnabled)
					continue;
				StandIn.Callbacks.Message(mb, "OnPreRender");
				StandIn.Callbacks.Message(mb, "OnPostRender");
			}
		}

		// Camera space: x right, y up, z the distance ahead (Unity's view space with z turned round).
		Vector3 ToLocal(Vector3 world)
		{
			return Quaternion.Inverse(transform.rotation) * (world - transform.position);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = ToLocal(position);
			Matrix4x4 p = projectionMatrix;
			float x = p.m00 * v.x + p.m01 * v.y - p.m02 * v.z + p.m03;
			float y = p.m10 * v.x + p.m11 * v.y - p.m12 * v.z + p.m13;
			float w = p.m30 * v.x + p.m31 * v.y - p.m32 * v.z + p.m33;
			if (w == 0f)
				return new Vector3(0.5f, 0.5f, v.z);
			return new Vector3((x / w + 1f) * 0.5f, (y / w + 1f) * 0.5f, v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		// The point of the viewport position's line of sight that lies position.z ahead of the camera:
		// the projection solved for x and y at that depth.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Matrix4x4 p = projectionMatrix;
			float nx = position.x * 2f - 1f;
			float ny = position.y * 2f - 1f;
			float d = position.z;
			float cx = -p.m02 * d + p.m03;
			float cy = -p.m12 * d + p.m13;
			float cw = -p.m32 * d + p.m33;
			float a00 = p.m00 - nx * p.m30, a01 = p.m01 - nx * p.m31, b0 = nx * cw - cx;
			float a10 = p.m10 - ny * p.m30, a11 = p.m11 - ny * p.m31, b1 = ny * cw - cy;
			float det = a00 * a11 - a01 * a10;
			float x = det != 0f ? (b0 * a11 - a01 * b1) / det : 0f;
			float y = det != 0f ? (a00 * b1 - b0 * a10) / det : 0f;
			return transform.position + transform.rotation * new Vector3(x, y, d);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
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
