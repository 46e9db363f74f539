/*
 * Checks two camera helpers and the camera behaviour factories against an engine camera. The
 * rectangle test maps the returned world points back to the screen and compares them with the
 * rectangle's corners. The frustum test runs the same scene twice, differing only in the loaded
 * default position offset, and compares where the camera ends.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CameraTests
{
	[Fact]
	public void RectScreenToWorldPointsPutsEachCornerOnItsScreenPointJustBeforeTheCamera()
	{
		var camera = new GameObject("camera").AddComponent<Camera>();
		camera.transform.position = new Vector3(0f, 1f, -10f);
		var rect = new Rect(100f, 50f, 400f, 300f);

		Vector3[] points = RectUtility.RectScreenToWorldPoints(rect, camera);

		// Five points for four corners: the last repeats the first, closing the outline.
		Assert.Equal(5, points.Length);
		Assert.Equal(points[0], points[4]);
		// Screen y grows upward, so the top-left corner is (100, 50 + 300 = 350) and the
		// bottom-right is (100 + 400 = 500, 50).
		Vector3 topLeft = camera.WorldToScreenPoint(points[0]);
		Vector3 bottomRight = camera.WorldToScreenPoint(points[2]);
		Assert.Equal(100f, topLeft.x, 2);
		Assert.Equal(350f, topLeft.y, 2);
		Assert.Equal(500f, bottomRight.x, 2);
		Assert.Equal(50f, bottomRight.y, 2);
		// Depth lands just past the near clip plane, within 0.1, so the points sit right in front
		// of the camera.
		Assert.InRange(topLeft.z, camera.nearClipPlane, camera.nearClipPlane + 0.1f);
	}

	[Fact]
	public void EachCameraFactoryCreatesAnInstanceOfItsOwnClass()
	{
		Assert.IsType<CameraBehavior.PreShootCameraDribbling>(CameraBehavior.PreShootCameraDribbling.Create());
		Assert.IsType<CameraBehavior.ShootCameraDribbling>(CameraBehavior.ShootCameraDribbling.Create());
		Assert.IsType<CameraBehavior.ShootCameraNearGoalMouth>(CameraBehavior.ShootCameraNearGoalMouth.Create());
		Assert.IsType<CameraBehavior.CameraInterceptQTEMiss>(CameraBehavior.CameraInterceptQTEMiss.Create());
		Assert.IsType<CameraBehavior.CameraInterceptQTETackle>(CameraBehavior.CameraInterceptQTETackle.Create());
		Assert.IsType<CameraBehavior.CameraStaticPositionOnTarget>(CameraBehavior.CameraStaticPositionOnTarget.Create());
		Assert.IsType<CameraBehavior.NearTargetBehaviorDistance>(CameraBehavior.NearTargetBehaviorDistance.Create());
		Assert.IsType<SetDribblingQTECamera>(SetDribblingQTECamera.Create());
		Assert.IsType<ChallengeStartVelocityControllerCommand>(ChallengeStartVelocityControllerCommand.Create());
	}

	[Fact]
	public void TargetAreaInFrustumBehaviorEndsItsBlendAtTheLoadedDefaultPositionOffset()
	{
		Vector3 zeroOffsetEnd = TargetAreaInFrustumEndPosition("(0.0,0.0,0.0)");
		Vector3 loadedOffsetEnd = TargetAreaInFrustumEndPosition("(1.0,2.0,3.0)");

		// Subtracting the zero-offset run cancels what camera, ball and goal post contribute,
		// leaving only the loaded offset, (1,2,3) − (0,0,0).
		Assert.Equal(1f, loadedOffsetEnd.x - zeroOffsetEnd.x, 2);
		Assert.Equal(2f, loadedOffsetEnd.y - zeroOffsetEnd.y, 2);
		Assert.Equal(3f, loadedOffsetEnd.z - zeroOffsetEnd.z, 2);
	}

	/// <summary>
	/// Each call builds an identical scene, so the two results differ only by the offset; 200
	/// updates must be enough for the blend to settle.
	/// </summary>
	static Vector3 TargetAreaInFrustumEndPosition(string defaultPosOffset)
	{
		var behavior = CameraBehavior.TargetAreaInFrustumBehavior.Create();
		behavior.DataFromLoad(new Dictionary<string, object> {
			{ "name", "TargetAreaInFrustum" },
			{ "param", new Dictionary<string, object> { { "defaultPosOffset", defaultPosOffset } } } });
		var camera = new GameObject("camera").AddComponent<Camera>();
		camera.transform.position = new Vector3(0f, 5f, -20f);
		behavior.cameraUsed = camera;
		var ball = new GameObject("ball").transform;
		var goalPost = new GameObject("goalPostTL").transform;
		goalPost.position = new Vector3(0f, 2.4f, 30f);
		// Only the ball and the south top-left goal post are given as targets.
		behavior.SetTargets(new GameplayCameraManagerParam { ball = ball, south = new Stadium.Info { goalPostTL = goalPost } });

		behavior.OnActivated();
		for (int i = 0; i < 200; i++)
			behavior.Update();
		return camera.transform.localPosition;
	}
}
