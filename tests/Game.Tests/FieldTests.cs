using CameraBehavior;
using UnityEngine;
using Xunit;

// Match field cameras.
public class FieldTests
{
	static bool InView(Camera camera, Vector3 point)
	{
		Vector3 v = camera.WorldToViewportPoint(point);
		return v.z > 0f && v.x > -0.01f && v.x < 1.01f && v.y > -0.01f && v.y < 1.01f;
	}

	// The free-kick camera (TargetAreaInFrustumBehavior) swings from where it was, looking away,
	// to a pose that frames the area around the ball and the goal post, then says it is done.
	[Fact]
	public void TargetAreaCameraBlendsIntoAPoseFramingBallAreaAndGoalPost()
	{
		Camera camera = new GameObject("camera").AddComponent<Camera>();
		camera.transform.position = new Vector3(0f, 5f, -20f);
		camera.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		Transform ball = new GameObject("ball").transform;
		Transform post = new GameObject("post").transform;
		post.position = new Vector3(3f, 2.4f, 25f);
		GameplayCameraManagerParam targets = new GameplayCameraManagerParam();
		targets.ball = ball;
		targets.south = new Stadium.Info();
		targets.south.goalPostTL = post;

		TargetAreaInFrustumBehavior behavior = TargetAreaInFrustumBehavior.Create();
		behavior.cameraUsed = camera;
		behavior.fieldOfView = 45f;
		behavior.nearClipPlane = 1f;
		behavior.farClipPlane = 550f;
		behavior.minHeight = 1f;
		behavior.maxHeight = 50f;
		behavior.SetTargets(targets);
		behavior.OnActivated();
		bool framed = false;
		behavior.OnBehaviorFinish = () => framed = true;
		Assert.False(InView(camera, post.position));
		for (int frame = 0; frame < 200 && !framed; frame++)
			behavior.Update();

		Assert.True(framed);
		Assert.True(InView(camera, post.position));
		foreach (Vector3 edge in new[] { Vector3.forward, Vector3.back, -Vector3.right, Vector3.right })
			Assert.True(InView(camera, ball.position + edge * behavior.firstTargetArea));
	}
}
