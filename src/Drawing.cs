/*
 * Draws lines, triangle fans, arcs, discs and rectangles, either at once through Unity's GL
 * immediate-mode API or as timed Debug.DrawLine segments. The shape helpers first fill a Vector3
 * array, using the disc-section setters or RectUtility, and then pass it to PolyLine, Triangle or
 * PolyLineDebug. All GL paths share one vertex-colour material, which CreateLineMaterial builds on
 * first use.
 */
using UnityEngine;

public static class Drawing {
	public enum PolylineAxis {
		XY,
		XZ,
		YZ
	}

	static Material lineMaterial;

	static void CreateLineMaterial() {
		// Unity's overloaded bool test on the material is false both before creation and after the
		// object is destroyed, so a destroyed material is built again.
		if (!lineMaterial) {
			lineMaterial = new Material ("Shader \"Lines/Colored Blended\" {" +
				"SubShader { Pass { " +
				"    Blend SrcAlpha OneMinusSrcAlpha " +
				"    ZTest Always ZWrite On Cull Off Fog { Mode Off } " +
				"    BindChannels {" +
				"      Bind \"vertex\", vertex      Bind \"color\", color    }" +
				"} } }");
			// HideAndDontSave keeps the material and its shader out of the hierarchy and out of
			// saved scenes, and stops scene unloading from removing them.
			lineMaterial.hideFlags = HideFlags.HideAndDontSave;
			lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}


	/// <summary>
	/// Lifts 2D points onto the chosen plane and fixes the third coordinate at 1; for example, XZ
	/// maps (3, 4) to (3, 1, 4).
	/// </summary>
	public static void PolyLine (Color color, PolylineAxis axis, params Vector2[] points) {
		Vector3[] tp = new Vector3[ points.Length ];
		for(int i = 0; i < points.Length; ++i ) {
			switch(axis) {
			case PolylineAxis.XY:
				tp[i].x = points[i].x; tp[i].y = points[i].y; tp[i].z = 1f;
				break;
			case PolylineAxis.XZ:
				tp[i].x = points[i].x; tp[i].y = 1; tp[i].z = points[i].y;
				break;
			case PolylineAxis.YZ:
				tp[i].x = 1f; tp[i].y = points[i].x; tp[i].z = points[i].y;
				break;
			}
		}

		CreateLineMaterial();
		// set the current material
		lineMaterial.SetPass (0);
		// draw lines
		GL.InvalidateState ();
		GL.PushMatrix ();
		GL.Begin (GL.LINES);
		GL.Color (color);
		// GL.LINES takes vertex pairs, so each segment sends points i and i-1 again; n points give
		// n-1 joined segments, and fewer than two points draw nothing.
		for(int i = 1; i < tp.Length; ++i) {
			GL.Vertex(tp[i]);
			GL.Vertex(tp[i - 1]);
		}
		GL.End ();
		GL.PopMatrix();
	}

	/// <summary>
	/// Draws the same way as the 2D overload, but takes points already in world space.
	/// </summary>
	public static void PolyLine (Color color, params Vector3[] points) {
		CreateLineMaterial();
		// set the current material
		lineMaterial.SetPass (0);
		// draw lines
		GL.InvalidateState ();
		GL.PushMatrix ();
		GL.Begin (GL.LINES);
		GL.Color (color);
		for(int i = 1; i < points.Length; ++i) {
			GL.Vertex(points[i]);
			GL.Vertex(points[i - 1]);
		}
		GL.End ();
		GL.PopMatrix();
	}

	public static void Triangle (Color color, params Vector3[] points) {
		CreateLineMaterial();
		// set the current material
		lineMaterial.SetPass (0);
		// draw triangles
		GL.InvalidateState ();
		GL.PushMatrix ();
		GL.Begin (GL.TRIANGLES);
		GL.Color (color);
		// Draws a triangle fan around points[0], so n points give n-2 triangles; a 5-point array
		// gives (0,1,2), (0,2,3) and (0,3,4).
		for(int i = 1; i < points.Length - 1; ++i) {
			GL.Vertex(points[0]);
			GL.Vertex(points[i]);
			GL.Vertex(points[i + 1]);
		}
		GL.End ();
		GL.PopMatrix();
	}

	/// <summary>
	/// Debug.DrawLine shows in the Scene view, and a duration of 0 keeps each segment for one
	/// frame.
	/// </summary>
	public static void PolyLineDebug(Color color, float duration = 0, params Vector3[] points) {
		for(int i = 0; i < points.Length - 1; ++i) {
			Debug.DrawLine(points[i], points[i + 1], color, duration);
		}
	}

	/// <summary>
	/// Fills dest[0..count-1] with points at radius from center, starting along fromV and rotating
	/// about normal in steps of angle/(count-1) so the last point lands exactly at angle; count 6
	/// with angle 360 gives 72° steps and a closed loop. dest needs at least count slots.
	/// </summary>
	public static void SetDiscSectionPoints (Vector3[] dest, int count, Vector3 center, Vector3 normal, Vector3 fromV, float angle, float radius) {
		fromV.Normalize();
		
		var rot = Quaternion.AngleAxis (angle / (count - 1), normal);
		var from = fromV * radius;
		for (int i = 0; i < count; ++i) {
			dest[i] = center + from;
			from = rot * from;
		}
	}

	/// <summary>
	/// dest[0] is the center, the hub of a triangle fan, and the count-1 rim points span angle in
	/// count-2 steps; count 60 gives 58 steps of angle/58.
	/// </summary>
	public static void SetSolidDiscSectionPoints (Vector3[] dest, int count, Vector3 center, Vector3 normal, Vector3 fromV, float angle, float radius) {
		fromV.Normalize();
		
		var rot = Quaternion.AngleAxis (angle / (count - 2), normal);
		var from = fromV * radius;
		dest[0] = center;
		for (int i = 1; i < count; ++i) {
			dest[i] = center + from;
			from = rot * from;
		}
	}

	/// <summary>
	/// Six points give five segments, so a 360° arc draws as a pentagon.
	/// </summary>
	public static void WireArc(Vector3 center, Vector3 normal, Vector3 from, float angle, float radius, Color color) {
		Vector3[] list = new Vector3[6];
		SetDiscSectionPoints (list, 6, center, normal, from, angle, radius);
		PolyLine (color, list);
	}
	/// <summary>
	/// Samples 60 points, which gives 59 segments.
	/// </summary>
	public static void WireArcDebug(Vector3 center, Vector3 normal, Vector3 from, float angle, float radius, Color color, float duration = 0) {
		Vector3[] list = new Vector3[60];
		SetDiscSectionPoints (list, 60, center, normal, from, angle, radius);
		PolyLineDebug (color, duration, list);
	}

	public static void SolidArc(Vector3 center, Vector3 normal, Vector3 from, float angle, float radius, Color color) {
		Vector3[] list = new Vector3[60];
		SetSolidDiscSectionPoints (list, 60, center, normal, from, angle, radius);
		Triangle (color, list);
	}

	public static void WireDisc (Vector3 center, Vector3 normal, float radius, Color color) {
		// Any vector perpendicular to normal can serve as the start direction; the cross product
		// with up vanishes when normal is parallel to up, so the check below switches to right.
		var from = Vector3.Cross (normal, Vector3.up);
		if (from.sqrMagnitude < 0.001f)
			from = Vector3.Cross (normal, Vector3.right);
		WireArc (center, normal, from, 360, radius, color);
	}
	public static void WireDiscDebug (Vector3 center, Vector3 normal, float radius, Color color, float duration = 0) {
		var from = Vector3.Cross (normal, Vector3.up);
		if (from.sqrMagnitude < 0.001f)
			from = Vector3.Cross (normal, Vector3.right);
		WireArcDebug (center, normal, from, 360, radius, color, duration);
	}
	public static void SolidDisc (Vector3 center, Vector3 normal, float radius, Color color) {
		var from = Vector3.Cross (normal, Vector3.up);
		if (from.sqrMagnitude < 0.001f)
			from = Vector3.Cross (normal, Vector3.right);
		SolidArc (center, normal, from, 360, radius, color);
	}

	public static void SolidRect(Vector3 center, float height, float width, Vector3 widthDir, Vector3 heightDir, Color color) {
		// Passes half extents to RectUtility and draws the returned points as a triangle fan.
		var p = RectUtility.RectWorldPoints (center, widthDir, heightDir, width / 2f, height / 2f);
		Triangle (color, p);
	}

	public static void WireRectXZ(Color color, Rect rect) {
		var p = RectUtility.RectWorldXZPoints (rect);
		PolyLine (color, p);
	}

	/// <summary>
	/// These overloads pass 0 for both the plane offset and the duration.
	/// </summary>
	public static void WireRectXZDebug(Color color, Rect rect) {
		WireRectXZDebug(color, rect, 0f, 0f);
	}
	public static void WireRectXYDebug(Color color, Rect rect) {
		WireRectXYDebug(color, rect, 0f, 0f);
	}

	public static void WireRectXYDebug(Color color, Rect rect, float zValue, float duration) {
		var p = RectUtility.RectWorldXYPoints (rect, zValue);
		PolyLineDebug (color, duration, p);
	}

	public static void WireRectXZDebug(Color color, Rect rect, float yValue, float duration) {
		var p = RectUtility.RectWorldXZPoints (rect, yValue);
		PolyLineDebug (color, duration, p);
	}

	public static void WireRectZYDebug(Color color, Rect rect, float xValue, float duration = 0f) {
		var p = RectUtility.RectWorldZYPoints (rect, xValue);
		PolyLineDebug (color, duration, p);
	}

	public static void WireScreenRect(Color color, Rect rect, Camera camera) {
		// Turns the screen-space rect into world points through the camera before drawing them
		// with GL.
		var p = RectUtility.RectScreenToWorldPoints (rect, camera);
		PolyLine (color, p);
	}
}
