using UnityEngine;
using Xunit;

// Match field: the camera frustum framed on the ground (TargetAreaInFrustumBehavior's sums).
public class FieldTests
{
	[Fact]
	public void FrustumOnTheGroundGivesHowFarATargetLiesOutsideEachEdge()
	{
		var camera = new GameObject("frustum camera").AddComponent<Camera>();
		camera.aspect = 1f;
		camera.transform.position = new Vector3(0f, 10f, 0f);
		camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		Plane ground = new Plane(Vector3.up, Vector3.zero);
		Vector3[] corners = new Vector3[4];
		Vector3 center = Vector3.one;
		Plane[] edges = new Plane[4];

		CameraUtility.GetFrustumEdgePointsOnPlane(camera, ref ground, ref corners, ref center);
		CameraUtility.GetProjectedFrustumWorldPointsOnPlane(camera, ref ground, ref corners, ref center);
		CameraUtility.GetProjectedFrustumOnPlaneRectPlanes(corners, ref ground, ref edges);
		float half = 10f * Mathf.Tan(30f * Mathf.Deg2Rad);
		float[] outside;
		CameraUtility.GetPlanesPointsDistance(edges, new Vector3[] { new Vector3(0f, 0f, -half - 2f), Vector3.zero }, out outside);

		Assert.Equal(0f, center.magnitude, 3);
		Assert.Equal(half, Mathf.Abs(corners[0].x), 3);
		Assert.Equal(-half, outside[0], 3);
		Assert.Equal(-half, outside[1], 3);
		Assert.Equal(2f, outside[2], 3);
		Assert.Equal(-half, outside[3], 3);
	}
}
