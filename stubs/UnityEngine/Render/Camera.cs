// Stand-in for the Unity engine: Camera. Nothing is drawn; the camera keeps its fields and
// computes projections (world <-> screen/viewport, screen rays) from its transform and fields.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> s_Cameras = new List<Camera>();

		float m_Aspect = -1f;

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

		public static Camera current
		{
			get { return main; }
		}

		public int pixelWidth
		{
			get { return targetTexture != null ? targetTexture.width : Screen.width; }
		}

		public int pixelHeight
		{
			get { return targetTexture != null ? targetTexture.height : Screen.height; }
		}

		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); }
			set { m_Aspect = value; }
		}

		public Matrix4x4 projectionMatrix
		{
			get { return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
		}

		public void Render()
		{
		}

		// Point in camera space (x right, y up, z forward) from a world point.
		Vector3 ToCamera(Vector3 world)
		{
			Vector3 p = transform.position;
			return RenderMath.Rotate(RenderMath.Conjugate(transform.rotation), new Vector3(world.x - p.x, world.y - p.y, world.z - p.z));
		}

		Vector3 ToWorld(Vector3 local)
		{
			Vector3 r = RenderMath.Rotate(transform.rotation, local);
			Vector3 p = transform.position;
			return new Vector3(r.x + p.x, r.y + p.y, r.z + p.z);
		}

		float HalfHeightAt(float z)
		{
			return z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = ToCamera(position);
			float h = HalfHeightAt(c.z);
			float w = h * aspect;
			if (h == 0f)
				return new Vector3(0.5f, 0.5f, c.z);
			return new Vector3(0.5f + 0.5f * c.x / w, 0.5f + 0.5f * c.y / h, c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeightAt(position.z);
			float w = h * aspect;
			return ToWorld(new Vector3((position.x - 0.5f) * 2f * w, (position.y - 0.5f) * 2f * h, position.z));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 p = transform.position;
			return new Ray(near, new Vector3(near.x - p.x, near.y - p.y, near.z - p.z));
		}
	}

	// Quaternion rotation on raw components, for the stand-in's own use.
	static class RenderMath
	{
		public static Quaternion Conjugate(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			float tx = 2f * (q.y * v.z - q.z * v.y);
			float ty = 2f * (q.z * v.x - q.x * v.z);
			float tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3(
				v.x + q.w * tx + (q.y * tz - q.z * ty),
				v.y + q.w * ty + (q.z * tx - q.x * tz),
				v.z + q.w * tz + (q.x * ty - q.y * tx));
		}
	}
}
