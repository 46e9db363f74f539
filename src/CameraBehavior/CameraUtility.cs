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
}
