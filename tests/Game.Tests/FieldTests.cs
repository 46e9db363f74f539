using System.Reflection;
using AI;
using CameraBehavior;
using MatchDataConverter;
using Schema;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The match field: its AI and cameras.
public class FieldTests : System.IDisposable
{
	// The field's entities compare only with entities, so nothing of them may outlive the test.
	public void Dispose()
	{
		Host.Reset();
	}

	static Transform At(float x, float y, float z)
	{
		Transform t = new GameObject("marker").transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	// One end of a 104 x 68 pitch at x = end, the goal 7.32 wide along z.
	static Stadium.Info End(float end)
	{
		Stadium.Info info = new Stadium.Info();
		info.goalCenter = At(end, 1.22f, 0f);
		info.goalPostBL = At(end, 0f, 3.66f);
		info.goalPostBR = At(end, 0f, -3.66f);
		info.goalPostTL = At(end, 2.44f, 3.66f);
		info.goalPostTR = At(end, 2.44f, -3.66f);
		info.goalPostDepthBL = At(end + Mathf.Sign(end) * 2f, 0f, 3.66f);
		info.goalPostDepthBR = At(end + Mathf.Sign(end) * 2f, 0f, -3.66f);
		info.cornerFlagL = At(end, 0f, 34f);
		info.cornerFlagR = At(end, 0f, -34f);
		info.GoalArea = new Vector2(5.5f, 18.3f);
		return info;
	}

	// What the scene or prefab would have deserialized into a private serialized field.
	static void Serialized(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	// A player prefab: the rig with the footballer's clips (Prefabs.RigClips: a run, the sidesteps
	// PathFinder names and a kick whose contact is 0.7 m ahead at 0.4 s), the path finder's run, renderers and the pelvis
	// collider.
	static GameObject Body()
	{
		GameObject body = new GameObject("body");
		body.AddComponent<SoccerPlayerAnimation>();
		Animation clips = body.AddComponent<Animation>();
		foreach (AnimationClip clip in Prefabs.RigClips())
			clips.AddClip(clip, clip.name);
		AnimationQueue queue = body.AddComponent<AnimationQueue>();
		queue.rigRoot = new GameObject("rig").transform;
		queue.rigRoot.parent = body.transform;
		Transform Bone(string name)
		{
			Transform bone = new GameObject(name).transform;
			bone.parent = queue.rigRoot;
			return bone;
		}
		queue.mover = Bone("mover");
		queue.target = Bone("target");
		queue.rightShoulder = Bone("rightShoulder");
		queue.leftShoulder = Bone("leftShoulder");
		queue.rightAnkle = Bone("rightAnkle");
		queue.leftAnkle = Bone("leftAnkle");
		body.AddComponent<PathFinder>().movementBehaviors.Add(new MovementBehavior { movementAnimation = "LodA_Run" });
		Serialized(body.AddComponent<PlayerRenderersCtrl>(), "renderersGroups", new PlayerRenderersCtrl.PlayerRenderers[0]);
		GameObject pelvis = new GameObject("pelvis");
		pelvis.transform.parent = body.transform;
		pelvis.AddComponent<ColliderEventDispatcher>();
		return body;
	}

	static void Register(int id, GameObject holder)
	{
		if (GameplayComponents.Instance.Contains(id))
			GameplayComponents.Instance.RemoveComponent(id);
		GameplayComponents.Instance.AddComponent(id, holder);
	}

	// The match field as the match scene holds it (stadium, ball, pooled players, the services the
	// AI looks up), set up by SoccerPlayingField.Init for a human team against a CPU team.
	static SoccerPlayingField BuildField(out GameObject ball, out PredictBallTrajectory predictor)
	{
		GameObject stadiumObject = new GameObject("Stadium");
		stadiumObject.SetActive(false);
		Stadium stadium = stadiumObject.AddComponent<Stadium>();
		Serialized(stadium, "north", End(52f));
		Serialized(stadium, "south", End(-52f));
		stadium.ground = new GameObject("ground").transform;
		stadium.ground.gameObject.AddComponent<BoxCollider>();
		stadiumObject.SetActive(true);
		MatchResourcesManager.Instance.Set("Stadium", stadiumObject);

		ball = new GameObject("Ball");
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>();
		BallForcesSystem forces = ball.AddComponent<BallForcesSystem>();
		forces.onCollisionSpinAdjFactor = 1f;	// a prefab setting: a bounce divides by it (0 made the ball NaN)
		forces.Init(stadium.ground.gameObject);
		BallPrediction prediction = ball.AddComponent<BallPrediction>();
		prediction.maxFramePredict = 400;
		MatchResourcesManager.Instance.Set("Ball", ball);
		prediction.Init();

		GameObject services = new GameObject("services");
		services.AddComponent<ActionController>();
		predictor = services.AddComponent<PredictBallTrajectory>();
		services.AddComponent<GlobalEnvironmentSettings>();
		foreach (int id in new[] { StaticConf.GameComponentsID.ActionController, StaticConf.GameComponentsID.PredictBallTrajectory, StaticConf.GameComponentsID.GlobalEnvironmentSettings, StaticConf.GameComponentsID.FootballGameEvents })
			Register(id, services);
		services.AddComponent<FootballGameEvents>();

		TagBag tags = new GameObject("TagBag").AddComponent<TagBag>();
		tags.tags.Add(new TagDefinitions("Teammate") { Amount = 2, Obj = Body(), Group = "field" });
		tags.tags.Add(new TagDefinitions("Opponent") { Amount = 2, Obj = Body(), Group = "field" });
		MatchResourcesManager.Instance.FlushGroup("field");	// copies of an earlier field, destroyed by Host.Reset, go too
		MatchResourcesManager.Instance.SetTagBag(tags);
		MatchResourcesManager.Instance.LoadGroup("field");
		MatchResourcesManager.Instance.Set("Goalkeeper", Body());
		MatchResourcesManager.Instance.Set("GoalkeeperTeammate", Body());
		MatchResourcesManager.Instance.Set("Player", Body());

		TrainingTests.MainPlayer();	// the career's main player as a new game makes it (other tests use it after)

		GameObject fieldObject = new GameObject("field");
		fieldObject.SetActive(false);
		SoccerPlayingField field = fieldObject.AddComponent<SoccerPlayingField>();
		field.debugFont = new Font();
		field.entityTeam1 = new TeamInfo();
		field.entityTeam2 = new TeamInfo();
		field.entityTeam1.accelerationCurve = field.entityTeam2.accelerationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		fieldObject.SetActive(true);
		Register(StaticConf.GameComponentsID.SoccerPlayingField, fieldObject);
		field.Init(new FootballTeamData { Name = "Home" }, new FootballTeamData { Name = "Away" });
		return field;
	}

	// The human plays the ball along the ground past a teammate: the field AI sends the teammate
	// to the point where he meets the ball, he runs there on his rig's clips, plays his kick as the
	// ball gets there, and at the contact (the kick clip's target event) the AI kicks the ball on
	// towards the goal.
	[Fact]
	public void FieldAiRunsTheTeammateToMeetThePassAndKicksItOn()
	{
		GameObject ball;
		PredictBallTrajectory predictor;
		SoccerPlayingField field = BuildField(out ball, out predictor);
		GameObject mate = MatchResourcesManager.Instance.GetObjectByID("Teammate");
		mate.transform.position = new Vector3(-9f, 0f, 5f);
		mate.transform.rotation = Quaternion.LookRotation(Vector3.back);
		Vector3 start = mate.transform.position;
		ball.transform.position = new Vector3(0f, 0.11f, 0f);
		predictor.PredictPlayerShoot(new Vector3(-12f, 0f, 0f), Vector2.zero, Vector3.zero, Vector3.zero, ball.transform.position, Vector3.zero);

		// As the shot's commands do: the AI simulation, then the ball on its path, the play and
		// the players' animation timelines.
		field.StartAISimulation(0);
		int length;
		BallPrediction.PredictionResultType end;
		BallPrediction.PredictionValues[] pass = predictor.GetPredictionPlayerShoot(out length, out end);
		ball.GetComponent<BallForcesSystem>().StartSystemKinematic(ref pass, length, Vector3.zero, false);
		field.PlaySimulation();
		field.StartAIAnimationsTimeline();
		// Each prediction gives the ball back to MatchResourcesManager, whose release puts it
		// away (inactive); it is lent again to stay in play.
		MatchResourcesManager.Instance.GetObjectByID("Ball");

		FieldPlayer chaser = mate.GetComponent<FieldPlayer>();
		Vector3 meet = chaser.AnimationRef.PlayerAnimationRef.pathFinder.positionB;
		Assert.Equal(AI.PlayerFieldStates.ChaseInterceptPoint.ID, chaser.CurrentStateID);
		Assert.InRange(meet.x, -12f, -1f);
		Assert.InRange(meet.z, -0.5f, 0.5f);

		for (int frame = 0; frame < 300 && chaser.AnimationRef.PlayerAnimationRef.currentAction != SoccerPlayerAnimation.Action.KICK; frame++)
			Host.Frame();
		Assert.True(Vector3.Distance(mate.transform.position, meet) < Vector3.Distance(start, meet) - 1f);

		for (int frame = 0; frame < 120 && chaser.CurrentStateID != AI.PlayerFieldStates.KickBall.ID; frame++)
			Host.Frame();
		Assert.Equal(AI.PlayerFieldStates.KickBall.ID, chaser.CurrentStateID);
		Assert.InRange(ball.transform.position.x - meet.x, -1f, 1f);
		Assert.InRange(Vector3.Distance(mate.transform.position, meet), 0f, 1.5f);
		for (int frame = 0; frame < 60; frame++)
			Host.Frame();
		Assert.True(ball.transform.position.x < meet.x - 10f);
	}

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
