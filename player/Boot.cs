using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// The host's part of the start, as Unity does it: builds the first scene (the object with AppInitializer and
/// the objects its serialized fields point to), then the root objects of each scene that the game loads (from
/// a short table, since scenes are not written), and runs the frame loop. Scripts are named as a scene file
/// names them, so a script that is not in the build yet is reported rather than run.
/// </summary>
public sealed class Boot : IObserver<int>
{
	// The root objects of each scene: the object's name and the scripts on it. The first scene's also holds the
	// AppInitializer object, which Start builds.
	static readonly Dictionary<string, string[][]> Scenes = new Dictionary<string, string[][]>
	{
		{ "Intro", new[] { new[] { "Countly" }, new[] { "GameClock", "GameClock", "GameTimedComponentInitializer" }, new[] { "MenuCollider", "UIMenu.MenuCollider" },
			new[] { "SoccerBaker", "TextureBaker", "SoccerNameBaker", "SoccerBaker" } } },
		{ "Loading", new[] { new[] { "UI Root" }, new[] { "UILoading", "UIMenu.UILoading" }, new[] { "Loading", "Loading" } } },
		// A scene's GameComponentsConfigurator comes first: it registers the objects that the scripts reach by
		// GameComponentsID (those named by the id) before their Awake.
		{ "Menu", new[] { new[] { "GameComponentsConfigurator", "GameComponentsConfigurator" }, new[] { "LevelLoaded", "LevelLoaded" }, new[] { "UI Root" },
			new[] { "PlayerMenuManager", "PlayerMenuManager", "PlayerMenuAnimation" }, new[] { "CameraManager", "PlayerCameraManager" },
			new[] { "MenuContentInitializer", "MenuContentInitializer" }, new[] { "Music", "MusicAudioSourceInit" },
			new[] { "Stadium", "AudioProcessor", "StadiumAudioSourceInit" }, new[] { "MainCamera" },
			new[] { "MenuEventsLauncher", "LifeEvents.LifeEventsLauncher", "LifeEvents.LifeEventsLauncherOnEvents" } } },
		// The GameInitializer's setup components are the objects of the scene with those scripts. No LevelLoaded: the
		// mode's init command (GameInitializer.Start) enters the start state, once the start page's command is set.
		{ "Game", new[] { new[] { "GameComponentsConfigurator", "GameComponentsConfigurator" }, new[] { "UI Root" }, new[] { "MainLight" },
			new[] { "MenuContentInitializer", "MenuContentInitializer" },
			new[] { "Scheduler", "CommandScheduler", "BatchRepository" }, new[] { "FootballGameEvents", "FootballGameEvents" }, new[] { "WaitUtils", "WaitUtils" },
			new[] { "ActionTimeout", "ActionTimeout" }, new[] { "PostActionWait", "FakePostActionWait" }, new[] { "ActionMonitor", "ActionMonitor" },
			new[] { "ActionEventReceiver", "ActionEventReceiver" },
			new[] { "ActionController", "ActionController" }, new[] { "MatchTiming", "GamePluginMatchTiming" }, new[] { "SoccerPlayingField", "SoccerPlayingField" },
			new[] { "TrainingWatchers", "TrainingWatchers" }, new[] { "PowerUpBarLogic", "PowerUpBarLogic" },
			new[] { "DribblingDirector", "DribblingDirector" }, new[] { "InterceptDirector", "InterceptDirector" }, new[] { "MinigameManager", "MinigameManager" },
			new[] { "ActionKinematicComponent", "ActionKinematicComponent" }, new[] { "PositionAndVelocityController", "PositionAndVelocityController" },
			new[] { "PredictBallTrajectory", "PredictBallTrajectory" }, new[] { "TrajectoryTrail", "TrajectoryCalculator" }, new[] { "TimelineHandler", "TimelineHandler" },
			new[] { "TouchDetector", "TouchDetector" }, new[] { "SphereTouchDetector", "SphereTouchDetector" },
			new[] { "GlobalEnvironmentSettings", "GlobalEnvironmentSettings" }, new[] { "SceneEffects", "SceneEffectsComponent" },
			new[] { "CameraManager", "GameplayCamera.GameplayCameraManager", "PlayerCameraManager" }, new[] { "MainCamera", "PostEffect", "NotifyAnimationFinished" },
			new[] { "GameSupervisor", "GameSupervisor" }, new[] { "GameLoop", "GameLoop" }, new[] { "TrainingPluginScoreChecker", "TrainingPluginScoreChecker" },
			new[] { "CommentaryStream", "CommentaryStream" }, new[] { "MatchPlayersWatcher", "MatchPlayersWatcher" }, new[] { "EndMatchWatcher", "EndMatchWatcher" },
			new[] { "EndTrainWatcher", "EndTrainWatcher" }, new[] { "MatchAudioDirector", "MatchAudioDirector" }, new[] { "TrainAudioDirector", "TrainAudioDirector" },
			new[] { "GameInitializer", "GameInitializer" },
			new[] { "CameraGauge" }, new[] { "GaugePower", "Gauge3D" }, new[] { "GaugeBanana", "Gauge3D" },
			// The input direction wakes after the GameInitializer, whose awake steps select the stadium that its Awake reads.
			new[] { "InputDirection", "InputDirectionViewer" } } },
	};

	static readonly string[] SceneOrder = { "Intro", "Loading", "Menu", "Game", "EMPTY" };

	readonly Action<string> output;
	readonly List<string> states = new List<string>();
	object fsm;

	public Boot(Action<string> output)
	{
		this.output = output;
	}

	/// <summary>The FSM states entered so far, in order.</summary>
	public IList<string> States
	{
		get { return states; }
	}

	/// <summary>Why the boot stopped before it could run (a script that is not in the build), else null.</summary>
	public string Missing { get; private set; }

	/// <summary>Builds the first scene: Awake of every object, then the FSM is watched.</summary>
	public void Start()
	{
		Host.Reset();
		Host.SceneNames.Clear();
		Host.SceneNames.AddRange(SceneOrder);
		Host.SceneBuilder = BuildScene;
		Host.AssetProvider = Prefabs.Provide;

		Type appInitializer = Script("AppInitializer");
		if (appInitializer == null)
			return;

		// Unity deserializes the whole scene before any Awake: the objects start inactive until their fields are set.
		GameObject root = new GameObject("AppInitializer");
		root.SetActive(false);
		AddScript(root, appInitializer);
		// The scene's TagBag holds the tags that its own file lists (as the editor saves it).
		GameObject.Find("TagBag").GetComponent<Schema.TagBag>().Load();
		List<GameObject> roots = BuildRoots(SceneOrder[0]);

		Type fsmType = Script("FSM");
		if (fsmType == null)
			return;
		fsm = fsmType.GetProperty("Instance").GetValue(null);
		root.SetActive(true);
		foreach (GameObject go in roots)
			go.SetActive(true);

		// Awake initializes the FSM; it may already have entered its first state.
		object system = fsm.GetType().GetProperty("System").GetValue(fsm);
		if (system != null && (bool)system.GetType().GetMethod("IsInitialized").Invoke(system, null))
			OnNext((int)fsm.GetType().GetProperty("CurrentStateHash").GetValue(fsm));
		if (system != null)
			fsm.GetType().GetMethod("Subscribe").Invoke(fsm, new object[] { this });
	}

	/// <summary>Runs frames; stops early when the game quits.</summary>
	public void Run(int frames)
	{
		for (int i = 0; i < frames && Missing == null && !Host.QuitRequested; i++)
		{
			// While an HTTP request is out, a frame takes its real time, as on the device (the game's timeouts count
			// game time).
			if (Host.RequestsInFlight > 0)
				System.Threading.Thread.Sleep((int)(Host.FrameTime * 1000));
			Host.Frame();
		}
	}

	Type Script(string name)
	{
		Type type = Type.GetType(name + ", Assembly-CSharp");
		if (type == null && Missing == null)
		{
			Missing = name;
			output("player: script " + name + " is not in the build (left out), the boot stops here");
		}
		return type;
	}

	// Adds a script and the objects its serialized fields point to (a component of another kind sits beside it); a
	// public [Serializable] class or array that it leaves empty is new, as Unity deserializes it.
	static void AddScript(GameObject go, Type type)
	{
		Component script = go.AddComponent(type);
		foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
		{
			// A number or a flag that the scene leaves as the script sets it keeps the script's value.
			if (field.GetCustomAttribute<SerializeField>() != null && !field.FieldType.IsPrimitive)
				field.SetValue(script, SceneObject(go, field.FieldType, field.Name));
			else if (field.IsPublic && field.GetValue(script) == null && field.FieldType.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)
				&& (field.FieldType.IsDefined(typeof(SerializableAttribute), false) || field.FieldType.IsArray))
				field.SetValue(script, Prefabs.Blank(null, field.FieldType, field.Name, 1));
		}
	}

	static object SceneObject(GameObject owner, Type type, string name)
	{
		// A script on an object of its own, awake once its serialized fields are in place.
		if (typeof(MonoBehaviour).IsAssignableFrom(type))
		{
			GameObject part = new GameObject(type.Name);
			part.SetActive(false);
			AddScript(part, type);
			part.SetActive(true);
			return part.GetComponent(type);
		}
		if (typeof(Component).IsAssignableFrom(type))
			return owner.AddComponent(type);
		// A scene's asset (ScriptableObject) is read from Resources/Scenes/<field name> when that file exists, else blank.
		if (typeof(ScriptableObject).IsAssignableFrom(type))
		{
			UnityEngine.Object asset = Resources.Load("Scenes/" + name, type);
			if (asset == null)
				Prefabs.Fill(asset = ScriptableObject.CreateInstance(type), 1);
			return asset;
		}
		// A list or an array of them, from the files in Resources/Scenes/<field name>/.
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && typeof(ScriptableObject).IsAssignableFrom(type.GetGenericArguments()[0]))
		{
			IList list = (IList)Activator.CreateInstance(type);
			foreach (UnityEngine.Object asset in Resources.LoadAll("Scenes/" + name, type.GetGenericArguments()[0]))
				list.Add(asset);
			return list;
		}
		if (type.IsArray && typeof(ScriptableObject).IsAssignableFrom(type.GetElementType()))
		{
			UnityEngine.Object[] assets = Resources.LoadAll("Scenes/" + name, type.GetElementType());
			Array array = Array.CreateInstance(type.GetElementType(), assets.Length);
			Array.Copy(assets, array, assets.Length);
			return array;
		}
		// Any other value (a list of [Serializable] entries, ...) from Resources/Scenes/<field name>.json when that file exists.
		object value = AssetJson.LoadField("Scenes/" + name, type);
		if (value != null)
			return value;
		// A blank mesh of one vertex: the blend-shape plug-in displaces a mesh's vertices from its first one.
		if (type == typeof(Mesh))
			return new Mesh { name = name, vertices = new Vector3[1] };
		return Prefabs.Blank(null, type, name, 1);
	}

	void BuildScene(string scene)
	{
		output("scene: " + scene);
		foreach (GameObject go in BuildRoots(scene))
			go.SetActive(true);
	}

	// The scene's root objects, inactive, with their scripts and serialized fields in place.
	public List<GameObject> BuildRoots(string scene)
	{
		List<GameObject> built = new List<GameObject>();
		string[][] roots;
		if (!Scenes.TryGetValue(scene, out roots))
			return built;
		foreach (string[] root in roots)
		{
			GameObject go = new GameObject(root[0]);
			go.SetActive(false);
			built.Add(go);
			for (int i = 1; i < root.Length; i++)
			{
				Type type = Script(root[i]);
				if (type != null)
					AddScript(go, type);
			}
			Prefabs.SetUp(go, built);
		}
		return built;
	}

	public void OnNext(int hash)
	{
		object system = fsm.GetType().GetProperty("System").GetValue(fsm);
		object state = system.GetType().GetMethod("GetStateByStateHash").Invoke(system, new object[] { hash });
		string id = state == null ? hash.ToString() : (string)state.GetType().GetField("stateID").GetValue(state);
		states.Add(id);
		output("state: " + id);
	}

	public void OnError(Exception error)
	{
		output("state error: " + error.Message);
	}

	public void OnCompleted()
	{
	}
}
