// Stand-in for the Unity engine: the host side. The player and the tests drive the engine through this class:
// one frame at a time (Frame), with settings for the Resources folder, the saved-data folder and the scene builder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

namespace UnityEngine.StandIn
{
	public static class Host
	{
		static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static string s_ResourcesPath;
		static float s_FixedTime;
		static string s_DataPath;

		sealed class InvokeEntry
		{
			internal MonoBehaviour Target;
			internal string Method;
			internal float At;
		}

		/// <summary>Seconds of game time that Frame() advances (default 1/30).</summary>
		public static float FrameTime = 1f / 30f;

		/// <summary>Whether Debug.Log writes to standard output (default true).</summary>
		public static bool LogEnabled = true;

		/// <summary>The last exception that a script callback threw (the engine logs it and goes on, as Unity does).</summary>
		public static Exception LastException;

		/// <summary>The Resources folder. Default: "Resources" beside the executing assembly, else the nearest one above it
		/// or above the working directory.</summary>
		public static string ResourcesPath
		{
			get { return s_ResourcesPath ?? (s_ResourcesPath = LocateResources()); }
			set { s_ResourcesPath = value; }
		}

		/// <summary>The folder of PlayerPrefs and Application.persistentDataPath. Default: the UNITY_STANDIN_DATA
		/// environment variable, else "unity-standin-data" in the temp folder. Created on first use.</summary>
		public static string DataPath
		{
			get
			{
				if (s_DataPath == null)
				{
					string env = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA");
					s_DataPath = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "unity-standin-data") : env;
				}
				Directory.CreateDirectory(s_DataPath);
				return s_DataPath;
			}
			set { s_DataPath = value; }
		}

		/// <summary>Supplies assets that are not text files (prefabs, ScriptableObjects, ...) to Resources.Load:
		/// gets the path and the asked type, returns the asset or null (then the Resources folder is read).</summary>
		public static Func<string, Type, Object> AssetProvider;

		/// <summary>Application.systemLanguage (default English).</summary>
		public static SystemLanguage SystemLanguage = SystemLanguage.English;

		/// <summary>Application.internetReachability (default ReachableViaLocalAreaNetwork).</summary>
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>Screen.width and Screen.height (default 1280 x 720).</summary>
		public static int ScreenWidth = 1280;
		public static int ScreenHeight = 720;

		/// <summary>The HTTP requests (WWW) that have not yet answered.</summary>
		public static int RequestsInFlight;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>Input: the current touches, mouse position, keys held, keys pressed or released this frame
		/// (KeysDown and KeysUp are cleared at the end of each frame), mouse buttons held.</summary>
		public static readonly List<Touch> Touches = new List<Touch>();
		public static Vector3 MousePosition;
		public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
		public static readonly HashSet<int> MouseButtonsHeld = new HashSet<int>();

		static GameObject s_Assets;

		/// <summary>A new game object that stands for a prefab asset (for AssetProvider): it lives under an inactive
		/// root kept across scene loads, so it gets no Awake or Update and Find does not see it; Instantiate makes
		/// live copies of it.</summary>
		public static GameObject NewPrefab(string name)
		{
			if (!Object.IsAlive(s_Assets))
			{
				s_Assets = new GameObject("(assets)");
				s_Assets.SetActive(false);
				s_Assets.m_DontDestroyOnLoad = true;
			}
			GameObject prefab = new GameObject(name);
			prefab.transform.SetParent(s_Assets.transform, false);
			return prefab;
		}

		// ---- registry ----

		internal static void Register(GameObject go)
		{
			s_GameObjects.Add(go);
		}

		internal static void Unregister(GameObject go)
		{
			s_GameObjects.Remove(go);
		}

		internal static void RegisterLive(MonoBehaviour mb)
		{
			// by reference: a script's own Equals must not run here
			if (!s_Behaviours.Exists(b => (object)b == mb))
				s_Behaviours.Add(mb);
		}

		internal static IEnumerable<GameObject> AllGameObjects()
		{
			return s_GameObjects.ToArray();
		}

		internal static int RootIndex(Transform t)
		{
			return s_GameObjects.Where(go => (object)go.transform.parent == null).ToList().IndexOf(t.gameObject);
		}

		internal static GameObject FindGameObject(string name)
		{
			if (name == null)
				return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in AllGameObjects())
				{
					if ((object)go.transform.parent != null || go.NameCore != rootName || !go.activeInHierarchy)
						continue;
					Transform t = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
					if ((object)t != null && t.gameObject.activeInHierarchy)
						return t.gameObject;
				}
				return null;
			}
			return AllGameObjects().FirstOrDefault(go => go.NameCore == name && go.activeInHierarchy);
		}

		internal static Type FindType(string name)
		{
			// The assemblies of the engine's own load context first: a host may load the game afresh in a context of its own.
			Assembly[] assemblies = AssemblyLoadContext.GetLoadContext(typeof(Host).Assembly).Assemblies.Concat(AppDomain.CurrentDomain.GetAssemblies()).ToArray();
			foreach (Assembly a in assemblies)
			{
				Type t = a.GetType(name, false);
				if (t != null)
					return t;
			}
			foreach (Assembly a in assemblies)
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types.Where(t => t != null).ToArray();
				}
				foreach (Type t in types)
					if (t.Name == name)
						return t;
			}
			return null;
		}

		internal static bool TypeIsNamed(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
				if (t.Name == name || t.FullName == name)
					return true;
			return false;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if ((object)owner.gameObject != null && !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.Owner = owner;
			co.Root = routine;
			co.MethodName = methodName;
			co.Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (ReferenceEquals(co.Owner, owner) && !co.Done && which(co))
				{
					co.Done = true;
					s_Coroutines.Remove(co);
				}
			}
		}

		// Runs the coroutine until it yields something to wait for, or ends.
		static void Advance(Coroutine co)
		{
			while (co.Stack.Count > 0 && !co.Done)
			{
				IEnumerator top = co.Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (co.Done)
					return;
				if (!more)
				{
					co.Stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					co.Stack.Push((IEnumerator)y);
					continue;
				}
				co.Waiting = y;
				co.YieldFrame = Time.frameCount;
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null)
					co.ResumeAt = Time.time + wait.m_Seconds;
				return;
			}
			Finish(co);
		}

		static void Finish(Coroutine co)
		{
			co.Done = true;
			s_Coroutines.Remove(co);
		}

		enum Phase
		{
			Update,
			EndOfFrame
		}

		static bool Ready(Coroutine co, Phase phase)
		{
			object y = co.Waiting;
			if (y is WaitForEndOfFrame)
				return phase == Phase.EndOfFrame;
			if (phase != Phase.Update)
				return false;
			if (y is Coroutine)
				return ((Coroutine)y).Done;
			if (y is IStandInAwaitable)
				return ((IStandInAwaitable)y).IsDone;
			if (Time.frameCount <= co.YieldFrame)
				return false;
			if (y is WaitForSeconds)
				return Time.time >= co.ResumeAt;
			return true;
		}

		static void StepCoroutines(Phase phase)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.Done)
					continue;
				if (!Object.IsAlive(co.Owner))
				{
					Finish(co);
					continue;
				}
				if (Ready(co, phase))
					Advance(co);
			}
		}

		// ---- invoke ----

		internal static void AddInvoke(MonoBehaviour target, string method, float time)
		{
			s_Invokes.Add(new InvokeEntry { Target = target, Method = method, At = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_Invokes.RemoveAll(e => ReferenceEquals(e.Target, target) && (method == null || e.Method == method));
		}

		static void StepInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(e) || Time.time < e.At)
					continue;
				if (!Object.IsAlive(e.Target))
				{
					s_Invokes.Remove(e);
					continue;
				}
				s_Invokes.Remove(e);
				if (Callbacks.Find(e.Target.GetType(), e.Method, 0) == null)
					Debug.LogError("Trying to Invoke method: " + e.Target.GetType().Name + "." + e.Method + " couldn't be called.");
				else
					Callbacks.Call(e.Target, e.Method);
			}
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void StepDestroys()
		{
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
			{
				if (d.Value > Time.time)
					continue;
				s_Destroys.Remove(d);
				if (Object.IsAlive(d.Key))
					d.Key.DestroyNow();
			}
		}

		// ---- the frame ----

		static MonoBehaviour[] Running()
		{
			s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
			return s_Behaviours.Where(mb => mb.isActiveAndEnabled).ToArray();
		}

		static void Each(string message, bool startedOnly)
		{
			foreach (MonoBehaviour mb in Running())
			{
				if (mb.m_Destroyed || !mb.isActiveAndEnabled || (startedOnly && !mb.m_Started))
					continue;
				Callbacks.Message(mb, message);
			}
		}

		/// <summary>Runs one frame of FrameTime seconds.</summary>
		public static void Frame()
		{
			Frame(FrameTime);
		}

		/// <summary>Runs one frame: time advances by deltaTime (scaled by Time.timeScale), a requested scene loads,
		/// then Start, FixedUpdate (per fixed step), Update, Invoke, coroutines, LateUpdate, end-of-frame coroutines and destroys.</summary>
		public static void Frame(float deltaTime)
		{
			Time.frameCount++;
			Time.unscaledTime += deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;

			LoadPendingScene();

			foreach (MonoBehaviour mb in Running())
			{
				if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled)
					continue;
				mb.m_Started = true;
				Callbacks.Message(mb, "Start");
			}
			// As Unity: FixedUpdate runs once per fixedDeltaTime of game time that has passed (none while time is
			// stopped), and inside it Time.time and Time.deltaTime are the fixed step's.
			float frameTime = Time.time;
			float frameDelta = Time.deltaTime;
			while (Time.fixedDeltaTime > 0f && s_FixedTime + Time.fixedDeltaTime <= frameTime)
			{
				s_FixedTime += Time.fixedDeltaTime;
				Time.time = s_FixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate", true);
			}
			Time.time = frameTime;
			Time.deltaTime = frameDelta;
			Each("Update", true);
			Animation.Step();
			StepInvokes();
			StepCoroutines(Phase.Update);
			Each("LateUpdate", true);
			StepCoroutines(Phase.EndOfFrame);
			StepDestroys();
			KeysDown.Clear();
			KeysUp.Clear();
		}

		/// <summary>Sends an engine message (e.g. OnApplicationPause with true, OnApplicationQuit) to every active and
		/// enabled behaviour that has a method of that name with no parameter or one.</summary>
		public static void SendToAll(string message, object value)
		{
			foreach (MonoBehaviour mb in Running())
				if (!mb.m_Destroyed)
					Callbacks.TrySend(mb, message, value);
		}

		/// <summary>Runs frames until the condition holds or maxFrames have run; true if it holds.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition())
					return true;
				Frame();
			}
			return condition();
		}

		/// <summary>Destroys every game object and forgets coroutines, invokes and the loaded scene (between tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in AllGameObjects())
				if ((object)go.transform.parent == null)
					go.DestroyNow();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_PendingScene = null;
			LastException = null;
		}

		// ---- scenes ----

		/// <summary>The scenes of the build, in order (Application.LoadLevel(int) takes the name from here).</summary>
		public static readonly List<string> SceneNames = new List<string>();

		/// <summary>Builds a scene's root objects when it loads (the player sets it): gets the scene name.</summary>
		public static Action<string> SceneBuilder;

		static string s_PendingScene;
		static bool s_PendingAdditive;
		static readonly List<AsyncOperation> s_PendingOps = new List<AsyncOperation>();

		internal static string LoadedSceneName = string.Empty;
		internal static int LoadedSceneIndex;

		internal static int SceneIndex(string name)
		{
			return SceneNames.IndexOf(name);
		}

		internal static string SceneName(int index)
		{
			return index >= 0 && index < SceneNames.Count ? SceneNames[index] : index.ToString();
		}

		internal static AsyncOperation RequestScene(string name, bool additive)
		{
			s_PendingScene = name;
			s_PendingAdditive = additive;
			AsyncOperation op = new AsyncOperation();
			s_PendingOps.Add(op);
			return op;
		}

		static void LoadPendingScene()
		{
			if (s_PendingScene == null)
				return;
			string name = s_PendingScene;
			bool additive = s_PendingAdditive;
			s_PendingScene = null;
			if (!additive)
			{
				foreach (GameObject go in AllGameObjects())
					if ((object)go.transform.parent == null && !go.m_DontDestroyOnLoad && !go.m_Destroyed)
						go.DestroyNow();
				LoadedSceneName = name;
				LoadedSceneIndex = SceneIndex(name);
			}
			if (SceneBuilder != null)
				SceneBuilder(name);
			foreach (AsyncOperation op in s_PendingOps)
				op.Complete();
			s_PendingOps.Clear();
			foreach (MonoBehaviour mb in Running())
				if (!mb.m_Destroyed)
					Callbacks.TrySend(mb, "OnLevelWasLoaded", SceneIndex(name));
		}

		static string LocateResources()
		{
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string p = Path.Combine(d.FullName, "Resources");
					if (Directory.Exists(p))
						return p;
				}
			}
			return Path.Combine(AppContext.BaseDirectory, "Resources");
		}
	}
}
