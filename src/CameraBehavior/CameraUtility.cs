using UnityEngine;

/// <summary>
/// Frustum sums for the match cameras (fov is the vertical field of view in degrees).
/// </summary>
public static class CameraUtility {

	/// <summary>
	/// Distance from the camera at which the frustum is frustumHeight high.
	/// </summary>
	public static float GetCameraFar(float frustumHeight, float fov) {
		return frustumHeight * 0.5f / Mathf.Tan(fov * 0.5f * Mathf.Deg2Rad);
	}

	/// <summary>
	/// Height of the frustum at the given distance from the camera.
	/// </summary>
	public static float GetFrustumHeight(float distance, float fov) {
		return 2.0f * distance * Mathf.Tan(fov * 0.5f * Mathf.Deg2Rad);
	}

	/// <summary>
	/// A screen point in the pixels of the camera's render texture; unchanged when the camera
	/// draws straight to the screen.
	/// </summary>
	public static Vector3 GetRenderTexturePoint(Vector3 screenPoint, Camera camera) {
		if (camera == null || camera.targetTexture == null) {
			return screenPoint;
		}
		return new Vector3(screenPoint.x * camera.targetTexture.width / Screen.width, screenPoint.y * camera.targetTexture.height / Screen.height, screenPoint.z);
	}

	/// <summary>
	/// Casts the lines of sight through the viewport's corners (bottom-left, top-left, top-right,
	/// bottom-right) and centre onto the plane. A line that misses the plane, or meets it beyond
	/// the far clip plane, gives its point on the far clip plane instead.
	/// </summary>
	public static void GetFrustumEdgePointsOnPlane(Camera camera, ref Plane plane, ref Vector3[] points, ref Vector3 center) {
		points[0] = GetViewportPointOnPlane(camera, plane, 0.0f, 0.0f);
		points[1] = GetViewportPointOnPlane(camera, plane, 0.0f, 1.0f);
		points[2] = GetViewportPointOnPlane(camera, plane, 1.0f, 1.0f);
		points[3] = GetViewportPointOnPlane(camera, plane, 1.0f, 0.0f);
		center = GetViewportPointOnPlane(camera, plane, 0.5f, 0.5f);
	}

	static Vector3 GetViewportPointOnPlane(Camera camera, Plane plane, float x, float y) {
		Vector3 origin = camera.transform.position;
		Vector3 farPoint = camera.ViewportToWorldPoint(new Vector3(x, y, camera.farClipPlane));
		Vector3 direction = farPoint - origin;
		float enter;
		if (plane.Raycast(new Ray(origin, direction), out enter) && enter <= direction.magnitude) {
			return origin + direction.normalized * enter;
		}
		return farPoint;
	}

	/// <summary>
	/// Drops the frustum points and centre straight onto the plane, so points left on the far
	/// clip plane (above the horizon) lie on it too.
	/// </summary>
	public static void GetProjectedFrustumWorldPointsOnPlane(Camera camera, ref Plane plane, ref Vector3[] points, ref Vector3 center) {
		for (int i = 0; i < points.Length; i++) {
			points[i] = ProjectOnPlane(plane, points[i]);
		}
		center = ProjectOnPlane(plane, center);
	}

	static Vector3 ProjectOnPlane(Plane plane, Vector3 point) {
		return point - plane.normal * plane.GetDistanceToPoint(point);
	}

	/// <summary>
	/// The four planes that stand upright on the plane through the edges of the projected frustum
	/// (points as GetFrustumEdgePointsOnPlane gives them), in the order left, right, bottom, top.
	/// Each faces out of the frame, so a point outside an edge is at a positive distance.
	/// </summary>
	public static void GetProjectedFrustumOnPlaneRectPlanes(Vector3[] points, ref Plane plane, ref Plane[] planes) {
		Vector3 middle = (points[0] + points[1] + points[2] + points[3]) * 0.25f;
		planes[0] = GetEdgePlane(points[0], points[1], plane.normal, middle);
		planes[1] = GetEdgePlane(points[2], points[3], plane.normal, middle);
		planes[2] = GetEdgePlane(points[3], points[0], plane.normal, middle);
		planes[3] = GetEdgePlane(points[1], points[2], plane.normal, middle);
	}

	static Plane GetEdgePlane(Vector3 a, Vector3 b, Vector3 up, Vector3 inside) {
		Plane edge = new Plane(a, b, a + up);
		if (edge.GetDistanceToPoint(inside) > 0.0f) {
			edge = new Plane(-edge.normal, a);
		}
		return edge;
	}

	/// <summary>
	/// For each plane, how far the furthest of the points lies outside it (negative when all the
	/// points are inside, by the margin of the nearest).
	/// </summary>
	public static void GetPlanesPointsDistance(Plane[] planes, Vector3[] points, out float[] distances) {
		distances = new float[planes.Length];
		for (int i = 0; i < planes.Length; i++) {
			float furthest = float.MinValue;
			for (int j = 0; j < points.Length; j++) {
				furthest = Mathf.Max(furthest, planes[i].GetDistanceToPoint(points[j]));
			}
			distances[i] = furthest;
		}
	}
}
