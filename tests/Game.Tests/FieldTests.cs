using System.Collections.Generic;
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
		MatchResourcesManager.Instance.FlushGroup("");
		Host.Reset();
		Host.AssetProvider = null;
	}

	// The match field as the Game scene holds it (the player's scene table: the field and the services that the AI
	// looks up), with the stadium and the footballers (the TagBag's) of the player's prefabs, set up by
	// SoccerPlayingField.Init for a human team against a CPU team.
	static SoccerPlayingField BuildField(out GameObject ball, out PredictBallTrajectory predictor)
	{
		Host.AssetProvider = Prefabs.Provide;
		Stadium stadium = ((GameObject)Object.Instantiate(Resources.Load<GameObject>(StaticConf.Stadiums.StadiumPrefabFolder + "New_Stadium"))).GetComponent<Stadium>();
		MatchResourcesManager.Instance.Set("Stadium", stadium.gameObject);
		TagBag tags = new GameObject("TagBag").AddComponent<TagBag>();
		tags.Load();
		MatchResourcesManager.Instance.FlushGroup("");	// copies of an earlier field, destroyed by Host.Reset, go too
		MatchResourcesManager.Instance.SetTagBag(tags);
		MatchResourcesManager.Instance.LoadAll();
		TrainingTests.MainPlayer();	// the career's main player as a new game makes it (other tests use it after)
		GameplayComponents.Instance.RemoveAll();
		List<GameObject> roots = new Boot(line => { }).BuildRoots("Game");
		foreach (GameObject root in roots)
			root.SetActive(System.Array.IndexOf(new[] { "GameComponentsConfigurator", "ActionController", "PredictBallTrajectory", "GlobalEnvironmentSettings", "FootballGameEvents", "SoccerPlayingField" }, root.name) >= 0);
		// A ball of the stand-in's defaults (with the prefab's 0.43 kg football no pass tried gave a run to meet it: the AI
		// missed it, stopped it, a clip that the footballer's rig lacks, or kicked it from a step away or at rest), its
		// forces on the stadium's ground as the action's schema setup gives them, and its prediction (BallSetup).
		ball = new GameObject("Ball");
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>();
		BallForcesSystem forces = ball.AddComponent<BallForcesSystem>();
		forces.onCollisionSpinAdjFactor = 1f;
		forces.Init(stadium.ground.gameObject);
		ball.AddComponent<BallPrediction>().maxFramePredict = 400;
		MatchResourcesManager.Instance.Set("Ball", ball);
		ball.GetComponent<BallPrediction>().Init();
		predictor = roots.Find(root => root.name == "PredictBallTrajectory").GetComponent<PredictBallTrajectory>();
		SoccerPlayingField field = roots.Find(root => root.name == "SoccerPlayingField").GetComponent<SoccerPlayingField>();
		field.Init(new FootballTeamData { Name = "Home" }, new FootballTeamData { Name = "Away" });
		return field;
	}

	// The human plays the ball along the ground past a teammate, and the field AI sends the teammate to meet it.
	static FieldPlayer Pass(out GameObject ball, out SoccerPlayingField field)
	{
		PredictBallTrajectory predictor;
		field = BuildField(out ball, out predictor);
		GameObject mate = MatchResourcesManager.Instance.GetObjectByID("Teammate");
		mate.transform.position = new Vector3(-9f, 0f, 5f);
		mate.transform.rotation = Quaternion.LookRotation(Vector3.back);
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
		return mate.GetComponent<FieldPlayer>();
	}

	// The human plays the ball along the ground past a teammate: the field AI sends the teammate
	// to the point where he meets the ball, he runs there on his rig's clips, plays his kick as the
	// ball gets there, and at the contact (the kick clip's target event) the AI kicks the ball on
	// towards the goal.
	[Fact]
	public void FieldAiRunsTheTeammateToMeetThePassAndKicksItOn()
	{
		GameObject ball;
		SoccerPlayingField field;
		FieldPlayer chaser = Pass(out ball, out field);
		GameObject mate = chaser.gameObject;
		Vector3 start = new Vector3(-9f, 0f, 5f);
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

	// The action ends (the AI stopped) while the teammate still runs to meet the pass, as when a wide pass goes out of
	// play: he stops chasing, and the ball's run goes on to its end without him.
	[Fact]
	public void TeammateStoppedOnHisWayToThePassNoLongerFollowsTheBall()
	{
		GameObject ball;
		SoccerPlayingField field;
		FieldPlayer chaser = Pass(out ball, out field);
		field.StopAI();
		Assert.Equal(AI.PlayerFieldStates.Waiting.ID, chaser.CurrentStateID);
		for (int frame = 0; frame < 300; frame++)
			Host.Frame();
		Assert.Null(Host.LastException);
	}

	// Two footballers of the field half a metre apart, inside the 0.8 m that they keep between them: each is pushed
	// away by half the overlap, whichever of them asks first.
	[Fact]
	public void OverlappingFootballersArePushedApartFromTheFirstAsk()
	{
		GameObject ball;
		PredictBallTrajectory predictor;
		BuildField(out ball, out predictor);
		SoccerPlayerAnimation mate = MatchResourcesManager.Instance.GetObjectByID("Teammate").GetComponent<Player>().AnimationRef.PlayerAnimationRef;
		SoccerPlayerAnimation opponent = MatchResourcesManager.Instance.GetObjectByID("Opponent").GetComponent<Player>().AnimationRef.PlayerAnimationRef;
		mate.pathFinder.animationQueue.rigRoot.position = Vector3.zero;
		opponent.pathFinder.animationQueue.rigRoot.position = new Vector3(0.5f, 0f, 0f);
		SoccerPlayersCollisions.AddPlayer(mate);
		SoccerPlayersCollisions.AddPlayer(opponent);
		try
		{
			Assert.InRange(SoccerPlayersCollisions.Update(mate).x, -0.151f, -0.149f);
			Assert.InRange(SoccerPlayersCollisions.Update(opponent).x, 0.149f, 0.151f);
		}
		finally
		{
			SoccerPlayersCollisions.RemovePlayer(mate);
			SoccerPlayersCollisions.RemovePlayer(opponent);
		}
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

	// A schema's tag bag that holds another tag bag: each bag gives its holder back and its objects take the holder's
	// place, down to the plain objects, the inner bag's included.
	[Fact]
	public void NestedTagBagsArePlacedDownToTheirPlainObjects()
	{
		GameObject plain = new GameObject("plain");
		GameObject leaf = new GameObject("leaf");
		GameObject inner = Bag("nested-inner", "nested-leaf");
		GameObject outer = Bag("nested-outer", "nested-inner", "nested-plain");
		MatchResourcesManager.Instance.Set("nested-inner", inner);
		MatchResourcesManager.Instance.Set("nested-plain", plain);
		MatchResourcesManager.Instance.Set("nested-leaf", leaf);
		SetupSchemaCommand command = SetupSchemaCommand.Create();
		MenusTests.Set(command, "param", ScriptableObject.CreateInstance<SetupEnvironmentParam>());

		object[] args = { outer, new List<GameObject> { outer }, new FootballArea(), null, new Dictionary<int, List<GameObject>>() };
		typeof(SetupSchemaCommand).GetMethod("InstantiateObjectViaTagBag", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(command, args);
		Assert.Equal(new[] { plain, leaf }, (List<GameObject>)args[1]);
	}

	// An area placed on its parent, a parent away from the world's origin and turned: the spawn point, given in the
	// parent's frame, is turned and moved with the parent.
	[Fact]
	public void AreaOnAParentAwayFromTheOriginSpawnsAtTheParent()
	{
		GameObject parent = new GameObject("parent");
		parent.transform.position = new Vector3(30f, 0f, -10f);
		parent.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		GameObject spawned = new GameObject("spawned");
		MatchResourcesManager.Instance.Set("parented-spawn", spawned);
		SetupSchemaCommand command = SetupSchemaCommand.Create();
		MenusTests.Set(command, "param", ScriptableObject.CreateInstance<SetupEnvironmentParam>());
		FootballArea area = new FootballArea();
		area.SetParentTransform(true, "parent");

		object[] args = { "parented-spawn", new Vector3(2f, 0f, 0f), area, parent.transform, new Dictionary<int, List<GameObject>>() };
		typeof(SetupSchemaCommand).GetMethod("GetObjectsByParentId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(command, args);
		Assert.True(Vector3.Distance(new Vector3(30f, 0f, -12f), spawned.transform.position) < 0.001f, spawned.transform.position.ToString());
	}

	// The intercept's schema sets its two opponents across a passing lane and puts away the others that stand in the
	// lane. Teammates all round the pitch, far from it, some only level with the lane or only in line with it, stay on.
	[Fact]
	public void InterceptSetupPutsAwayOnlyWhatStandsInTheLane()
	{
		Host.AssetProvider = Prefabs.Provide;
		Stadium stadium = ((GameObject)Object.Instantiate(Resources.Load<GameObject>(StaticConf.Stadiums.StadiumPrefabFolder + "New_Stadium"))).GetComponent<Stadium>();
		MatchResourcesManager.Instance.Set("Stadium", stadium.gameObject);
		SchemaBehaviour intercept = Resources.Load<SchemaReference>("Schema/Intercept/Intercept_0").dataAreaList[0].behaviourListIns[0];
		List<GameObject> mates = new List<GameObject>();
		for (int angle = 0; angle < 360; angle++)
		{
			mates.Add(new GameObject("mate"));
			mates[angle].transform.position = Quaternion.Euler(0f, angle, 0f) * Vector3.forward * 200f;
		}
		intercept.Execute(new FootballArea(), new Dictionary<int, List<GameObject>> {
			{ "Opponents".GetHashCode(), new List<GameObject> { new GameObject("opponent"), new GameObject("opponent") } },
			{ "Teammates".GetHashCode(), mates } });
		Assert.All(mates, mate => Assert.True(mate.activeSelf));
	}

	// The mate markers hidden by the command and then shown by it again: the marker that a schema placed (and gave
	// back to its tag) is shown again.
	[Fact]
	public void MateMarkerHiddenThenShownIsShownAgain()
	{
		TagBag tags = new GameObject("TagBag").AddComponent<TagBag>();
		tags.tags.Add(new TagDefinitions("MateSelector") { Obj = new GameObject("MateSelector"), Group = "" });
		MatchResourcesManager.Instance.FlushGroup("");
		MatchResourcesManager.Instance.SetTagBag(tags);
		MatchResourcesManager.Instance.LoadGroup("");
		GameObject marker = MatchResourcesManager.Instance.GetObjectByID("MateSelector");
		MatchResourcesManager.Instance.ReleaseObject(marker);
		foreach (bool activate in new[] { false, true })
		{
			SetMateSelector command = SetMateSelector.Create();
			MenusTests.Set(command, "activate", activate);
			command.Execute(() => { });
		}
		Assert.True(marker.activeSelf);
	}

	static GameObject Bag(string name, params string[] tags)
	{
		GameObject holder = new GameObject(name);
		TagBag bag = holder.AddComponent<TagBag>();
		foreach (string tag in tags)
			bag.tags.Add(new TagDefinitions { ID = tag });
		return holder;
	}
}
