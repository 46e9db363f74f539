using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Blendshape;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// What the editor holds and the host does not get written (prefabs, scene objects' settings), built of blank parts:
/// the footballer rigs that the first scene's TagBag names (the renderers, blend-shapers and LODs the scripts reach),
/// every menu prefab that the game's subsistem and content tables name, and the settings of scene objects. Given to Resources.Load through
/// Host.AssetProvider.
/// </summary>
public static class Prefabs
{
	static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

	static readonly HashSet<string> footballers = new HashSet<string>
	{
		"Players/Player", "Players/Teammate", "Players/Opponent", "Players/GoalkeeperTeammate", "Players/Goalkeeper",
	};

	public static UnityEngine.Object Provide(string path, Type type)
	{
		// Art (materials, meshes, textures) is not written: each one asked for is a blank placeholder of its name.
		string name = path.Substring(path.LastIndexOf('/') + 1);
		if (type == typeof(Material))
			return new Material((Shader)null) { name = name };
		if (type == typeof(Mesh))
			return new Mesh { name = name };
		if (type == typeof(Texture2D) || type == typeof(Texture))
			return new Texture2D(1, 1) { name = name };
		List<string> contents;
		bool isMenu = menus.TryGetValue(path, out contents);
		bool isStadium = path.StartsWith(StaticConf.Stadiums.StadiumPrefabFolder);
		if (!(isMenu || isStadium || footballers.Contains(path)) || !type.IsAssignableFrom(typeof(GameObject)))
			return null;
		GameObject prefab;
		if (!built.TryGetValue(path, out prefab) || prefab == null)
			built[path] = prefab = isMenu ? Menu(path, contents) : isStadium ? Stadium(path) : Footballer(path.Substring(path.IndexOf('/') + 1));
		return prefab;
	}

	// Each prefab path that the subsistem and content tables name (StaticConf.Game.MenuSubsistem and
	// MenuContentResources, the Menu and the Game scene's), with the content ids that a table maps to it; the
	// tables key on the hashes of the MenuContentsId and PopupContentsId constants.
	static readonly Dictionary<int, string> ids = new Dictionary<int, string>();
	static readonly Dictionary<string, List<string>> menus = Menus();

	static Dictionary<string, List<string>> Menus()
	{
		foreach (Type names in new[] { typeof(StaticConf.Game.MenuContentsId), typeof(StaticConf.Game.PopupContentsId) })
		{
			foreach (FieldInfo f in names.GetFields(BindingFlags.Public | BindingFlags.Static))
				ids[((string)f.GetValue(null)).GetHashCode()] = (string)f.GetValue(null);
		}
		Dictionary<string, List<string>> menus = new Dictionary<string, List<string>>();
		foreach (Type tables in new[] { typeof(StaticConf.Game.MenuSubsistem), typeof(StaticConf.Game.MenuContentResources) })
		{
			foreach (FieldInfo f in tables.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			{
				foreach (KeyValuePair<int, string> entry in f.GetValue(null) as Dictionary<int, string> ?? new Dictionary<int, string>())
				{
					List<string> contents;
					if (!menus.TryGetValue(entry.Value, out contents))
						menus[entry.Value] = contents = new List<string>();
					if (!contents.Contains(ids[entry.Key]))
						contents.Add(ids[entry.Key]);
				}
			}
		}
		return menus;
	}

	// A subsistem prefab: the subsistem that puts it under "UI Root" and one page for each of its content ids.
	static GameObject Menu(string path, List<string> contents)
	{
		GameObject root = Host.NewPrefab(path);
		UIMenu.MenuSubsistem subsistem = root.AddComponent<UIMenu.MenuSubsistem>();
		List<UIMenu.IMenuContent> pages = new List<UIMenu.IMenuContent>();
		foreach (string contentId in contents)
		{
			Type type = PageClass(contentId);
			if (type != null)
				pages.Add(Page(root, type, contentId));
		}
		Set(subsistem, "parentName", "UI Root");
		Set(subsistem, "menuContents", pages.ToArray());
		Fill(subsistem, 0);
		return root;
	}

	// A page of the content id, with blank widgets; its atlas configurator lists the atlases that
	// Conf/Atlas/AtlasConf names for the content, each a blank UIAtlas.
	static UIMenu.IMenuContent Page(GameObject root, Type type, string contentId)
	{
		UIMenu.IMenuContent page = (UIMenu.IMenuContent)Child(root, contentId).AddComponent(type);
		page.contentIdName = contentId;
		Fill(page, 4);
		if (page is UIMenu.NavBarContent)
			NavBarPages((NavigationBar)GetField(page, "navBar"), contentId);
		if (page is UIMenu.PageMatchSelectorContent)
			MatchEvents(page);
		List<UIAtlasPackage> atlases = new List<UIAtlasPackage>();
		using (JsonDocument conf = JsonDocument.Parse(File.ReadAllText(Path.Combine(Host.ResourcesPath, "Conf/Atlas/AtlasConf.json"))))
		{
			JsonElement ids;
			if (conf.RootElement.TryGetProperty(contentId, out ids))
			{
				foreach (JsonElement id in ids.EnumerateArray())
				{
					UIAtlasPackage package = new UIAtlasPackage();
					UIAtlas atlas = Child(page.gameObject, id.GetString()).AddComponent<UIAtlas>();
					atlas.spriteMaterial = new Material((Shader)null) { name = id.GetString() };
					Set(package, "id", id.GetString());
					Set(package, "atlasReference", atlas);
					atlases.Add(package);
				}
			}
		}
		Set(GetField(page, "atlasConf"), "atlasPackages", atlases.ToArray());
		return page;
	}

	// The match selector's events (MatchEventInfo assets): the league match, the training and the daily challenge,
	// each with a blank event prefab; the event panel's icon is a part that its Awake moves.
	static void MatchEvents(UIMenu.IMenuContent page)
	{
		MatchEventInfo[] events = { MatchEventInfoNormal.Create(), MatchEventInfoTraining.Create(), MatchEventInfoDaily.Create() };
		MatchEventInfo.MatchInfoType[] types = { MatchEventInfo.MatchInfoType.Normal, MatchEventInfo.MatchInfoType.Training, MatchEventInfo.MatchInfoType.SpecialEvent };
		MatchEventInfoCommand.MATCH_EVENT_CMD[] commands = { MatchEventInfoCommand.MATCH_EVENT_CMD.PLAY_NORMAL_MATCH, MatchEventInfoCommand.MATCH_EVENT_CMD.PLAY_TRAINING, MatchEventInfoCommand.MATCH_EVENT_CMD.PlAY_CHALLENGE };
		for (int i = 0; i < events.Length; i++)
		{
			Fill(events[i], 0);
			events[i].type = types[i];
			events[i].command = commands[i];
			events[i].matchSelectorEventPrefab = Host.NewPrefab(types[i] + "Event");
			Fill(events[i].matchSelectorEventPrefab.AddComponent<UIMatchSelectorEvent>(), 4);
		}
		Set(GetField(page, "matchEventManager"), "matchEventInfo", events);
		Component info = (Component)GetField(page, "eventInfo");
		((UIMatchSelectorEventInfo)info).icon = Child(info.gameObject, "icon");
	}

	// A nav bar's pages: the configurators (StaticConf.Game.MenuConfiguratorId) that show the bar, in the table's
	// order, each with its page (the configurator's content named "Page...") and the configurator's name (a
	// field's name, or that name less "Id", whichever the field hashes); one that shows the bar with no page of
	// its own is the bar's general configurator.
	static void NavBarPages(NavigationBar bar, string contentId)
	{
		Type table = typeof(StaticConf.Game.MenuConfiguratorId);
		Dictionary<int, int[]> configurators = (Dictionary<int, int[]>)table.GetField("PageConfigurator", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		foreach (FieldInfo f in table.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
		{
			int[] contents;
			if (f.FieldType != typeof(int) || !configurators.TryGetValue((int)f.GetValue(null), out contents) || Array.IndexOf(contents, contentId.GetHashCode()) < 0)
				continue;
			string name = f.Name.GetHashCode() == (int)f.GetValue(null) ? f.Name : f.Name.Substring(0, f.Name.Length - 2);
			string page = Array.ConvertAll(contents, c => ids[c]).FirstOrDefault(c => c.StartsWith("Page"));
			if (page == null)
			{
				bar.menuConfiguratorId = name;
				continue;
			}
			NavigationBar.NavBarElemInfo info = new NavigationBar.NavBarElemInfo();
			Fill(info, 1);
			info.contentId = page;
			info.menuConfiguratorId = name;
			bar.navBarElemsInfo.Add(info);
		}
	}

	// The class that the code takes a content as: the page class of the id's name; where none has it, the one
	// whose own RegisterMenuContentId files a page under the id, else the class that GetMenuContent<T> asks for.
	static Type PageClass(string contentId)
	{
		Type asked;
		Type[] types = Array.FindAll(typeof(UIMenu.IMenuContent).Assembly.GetTypes(), t => typeof(UIMenu.IMenuContent).IsAssignableFrom(t) && !t.IsAbstract);
		return Array.Find(types, t => t.Name == contentId) ?? Array.Find(types, t => Registers(t, contentId))
			?? (AskedFor().TryGetValue(contentId, out asked) ? asked : null);
	}

	static bool Registers(Type type, string contentId)
	{
		MethodInfo register = type.GetMethod("RegisterMenuContentId", BindingFlags.Instance | BindingFlags.NonPublic);
		if (register.DeclaringType != type)
			return false;
		UIMenu.IMenuContent page = (UIMenu.IMenuContent)RuntimeHelpers.GetUninitializedObject(type);
		page.contentIdName = string.Empty;
		try
		{
			register.Invoke(page, null);
		}
		catch (TargetInvocationException)
		{
			return false;
		}
		return (int)GetField(page, "contentId") == contentId.GetHashCode();
	}

	static Dictionary<string, Type> asked;

	// The page classes that the code's GetMenuContent<T> calls ask for, by the content id whose hash they take
	// (the string that the method's IL loads last before the call).
	static Dictionary<string, Type> AskedFor()
	{
		if (asked != null)
			return asked;
		asked = new Dictionary<string, Type>();
		foreach (Type t in typeof(UIMenu.IMenuContent).Assembly.GetTypes())
			foreach (KeyValuePair<MethodBase, string> call in Calls(t))
				if (call.Key.Name == "GetMenuContent" && call.Key.IsGenericMethod && call.Value != null && !asked.ContainsKey(call.Value))
					asked[call.Value] = call.Key.GetGenericArguments()[0];
		return asked;
	}

	static Dictionary<short, OpCode> codes;

	// The methods that the type's own methods call, each with the string that the IL loads last before the call.
	static IEnumerable<KeyValuePair<MethodBase, string>> Calls(Type t)
	{
		if (codes == null)
		{
			codes = new Dictionary<short, OpCode>();
			foreach (FieldInfo f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				OpCode code = (OpCode)f.GetValue(null);
				codes[code.Value] = code;
			}
		}
		BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		foreach (MethodBase m in Array.ConvertAll(t.GetMethods(all), m => (MethodBase)m))
		{
			byte[] il = m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
			string last = null;
			for (int i = 0; i < il.Length;)
			{
				OpCode code = codes[il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : il[i]];
				i += code.Size;
				int token = code.OperandType == OperandType.InlineNone ? 0 : BitConverter.ToInt32(il, Math.Min(i, il.Length - 4));
				if (code == OpCodes.Ldstr)
					last = m.Module.ResolveString(token);
				if (code == OpCodes.Call || code == OpCodes.Callvirt)
					yield return new KeyValuePair<MethodBase, string>(m.Module.ResolveMethod(token, t.IsGenericType ? t.GetGenericArguments() : null, m.IsGenericMethod ? m.GetGenericArguments() : null), last);
				i += Operand(code.OperandType, il, i);
			}
		}
	}

	// The widget that a blank part's own code gets from its object (an animation of a sprite, say), else null.
	static Type Widget(Type part)
	{
		foreach (KeyValuePair<MethodBase, string> call in Calls(part))
			if (call.Key.Name == "GetComponent" && call.Key.IsGenericMethod && typeof(UIWidget).IsAssignableFrom(call.Key.GetGenericArguments()[0]))
				return call.Key.GetGenericArguments()[0];
		return null;
	}

	static int Operand(OperandType type, byte[] il, int at)
	{
		switch (type)
		{
			case OperandType.InlineNone:
				return 0;
			case OperandType.ShortInlineBrTarget:
			case OperandType.ShortInlineI:
			case OperandType.ShortInlineVar:
				return 1;
			case OperandType.InlineVar:
				return 2;
			case OperandType.InlineI8:
			case OperandType.InlineR:
				return 8;
			case OperandType.InlineSwitch:
				return 4 + 4 * BitConverter.ToInt32(il, at);
			default:
				return 4;
		}
	}

	/// <summary>As Unity deserializes an asset: each serialized field that it leaves empty is a blank part.</summary>
	public static void Fill(object target, int depth)
	{
		for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(target) != null)
					continue;
				bool item = f.FieldType == typeof(GameObject) && f.Name.EndsWith("Prefab");
				object value = Blank(f.IsDefined(typeof(SerializeField), false) || item ? target as Component : null, f.FieldType, f.Name, depth);
				if (value != null)
					f.SetValue(target, value);
			}
		}
	}

	// A string is empty, an array or list has no items, a [Serializable] class is new (and filled); on a
	// prefab, a game object or a component that a [SerializeField] wires is a child of the field's name (filled
	// to the depth left); a public reference (an optional part, such as an animation) stays empty.
	public static object Blank(Component owner, Type type, string name, int depth)
	{
		if (type == typeof(string))
			return string.Empty;
		if (type.IsArray)
			return Array.CreateInstance(type.GetElementType(), 0);
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			return Activator.CreateInstance(type);
		if (type.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
			&& type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
		{
			object value = Activator.CreateInstance(type);
			if (depth > 0)
				Fill(value, depth - 1);
			return value;
		}
		if (owner == null || depth <= 0)
			return null;
		if (type == typeof(GameObject))
		{
			// An item prefab (a field "...Prefab") carries the parts that its owner's code gets from objects (a
			// collider as a box).
			GameObject go = Child(owner.gameObject, name);
			foreach (KeyValuePair<MethodBase, string> call in name.EndsWith("Prefab") ? Calls(owner.GetType()) : new KeyValuePair<MethodBase, string>[0])
			{
				Type part = call.Key.Name == "GetComponent" && call.Key.IsGenericMethod ? call.Key.GetGenericArguments()[0]
					: call.Key.Name == "get_collider" ? typeof(BoxCollider) : typeof(Transform);
				if (typeof(Component).IsAssignableFrom(part) && !part.IsAbstract && part != typeof(Transform) && go.GetComponent(part) == null)
					Fill(go.AddComponent(part), depth - 1);
			}
			return go;
		}
		if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Component) && type != typeof(MonoBehaviour))
		{
			GameObject child = Child(owner.gameObject, name);
			Type widget = typeof(UIWidget).IsAssignableFrom(type) ? null : Widget(type);
			if (widget != null)
				child.AddComponent(widget);
			Component part = child.AddComponent(type);
			Fill(part, depth - 1);
			return part;
		}
		return null;
	}

	/// <summary>Sets up what the editor holds for a first-scene object (before its Awake).</summary>
	public static void SetUp(GameObject go, List<GameObject> scene)
	{
		// The scene's components that the game finds by id (StaticConf.GameComponentsID): the objects of the scene of that name.
		GameObject configurator = scene == null ? null : scene.Find(o => o.GetComponent<GameComponentsConfigurator>() != null);
		if (configurator != null && Array.Exists(typeof(StaticConf.GameComponentsID).GetFields(), id => (int)id.GetValue(null) == go.name.GetHashCode()))
			configurator.GetComponent<GameComponentsConfigurator>().AddGameComponent(go.name, go);
		// The menu player's idle clips, one for each of its MenuAnimations, are blank art.
		if (go.name == "PlayerMenuManager")
			Set(go.GetComponent<PlayerMenuAnimation>(), "idleClip", Array.ConvertAll(Enum.GetNames(typeof(PlayerMenuAnimation.MenuAnimations)), n => new AnimationClip { name = n }));
		if (go.name == "MenuContentInitializer")
			Set(go.GetComponent<MenuContentInitializer>(), "scene_id", Application.loadedLevelName == "Game" ? MenuContentInitializer.COMMAND_SCENE_ID.GAME : MenuContentInitializer.COMMAND_SCENE_ID.MENU);
		if (go.name == "MainCamera")
		{
			go.tag = "MainCamera";
			go.AddComponent<Camera>();
		}
		if (go.name == "SoccerPlayingField")
			go.GetComponent<SoccerPlayingField>().debugFont = new Font();
		if (go.name == "TrainingWatchers")
		{
			TrainingWatcherComponents watchers = go.GetComponent<TrainingWatchers>().trainingWatcherComponents;
			foreach (FieldInfo field in typeof(TrainingWatcherComponents).GetFields())
				field.SetValue(watchers, Child(go, field.Name).AddComponent(field.FieldType));
		}
		// The game scene's setup components: the objects of the scene with the scripts of the fields' types.
		if (go.name == "GameInitializer")
		{
			GameSetupComponents components = go.GetComponent<GameInitializer>().setupComponents;
			foreach (FieldInfo field in typeof(GameSetupComponents).GetFields())
			{
				GameObject part = scene.Find(o => o.GetComponent(field.FieldType) != null);
				field.SetValue(components, part == null ? null : part.GetComponent(field.FieldType));
			}
		}
		// The stadium's sound takes the four sources on its object: background, delayed and two crowds.
		for (int i = go.name == "Stadium" ? 1 : 4; i < 4; i++)
			go.AddComponent<AudioSource>();
		if (go.name != "SoccerBaker")
			return;
		// The bakers render through the camera on their object; the settings are the four bakes the game names,
		// each onto a blank texture of 1 x 1 (the size of the blank art). The shirt number writes six texts.
		go.AddComponent<Camera>();
		SoccerBaker baker = go.GetComponent<SoccerBaker>();
		TextMesh[] texts = new TextMesh[6];
		for (int i = 0; i < texts.Length; i++)
		{
			GameObject text = Child(go, "text" + i);
			text.AddComponent<MeshRenderer>();
			texts[i] = text.AddComponent<TextMesh>();
		}
		baker.bakingSettings = new[]
		{
			Bake(StaticConf.Baking.BakingSettings.TeammatesShirt, new TextMesh[0]),
			Bake(StaticConf.Baking.BakingSettings.OpponentsShirt, new TextMesh[0]),
			Bake(StaticConf.Baking.BakingSettings.PlayerShoes, new TextMesh[0]),
			Bake(StaticConf.Baking.BakingSettings.ShirtNumber, texts),
		};
		baker.mask = new Texture[0];
		baker.normals = new Texture[0];
	}

	static BakingSetting Bake(string id, TextMesh[] texts)
	{
		return new BakingSetting
		{
			id = id, bakeMesh = new Mesh { name = id }, bakeMaterial = new Material((Shader)null) { name = id }, textMeshes = texts,
			renderTextureWidth = 1, renderTextureHeight = 1,
		};
	}

	// A stadium prefab (Stadiums/<id>, named by the id): its Stadium script with the ground's box and the markers of a
	// 104 x 68 pitch along x, the north end at x = 52 (no crowd, shield, bench or ambient looks, which are optional);
	// the ambient prefab holds its StadiumAmbient.
	static GameObject Stadium(string path)
	{
		GameObject root = Host.NewPrefab(path.Substring(path.IndexOf('/') + 1));
		if (path == StaticConf.Stadiums.StadiumAmbientPrefab)
		{
			Fill(root.AddComponent<StadiumAmbient>(), 0);
			return root;
		}
		global::Stadium stadium = root.AddComponent<global::Stadium>();
		Fill(stadium, 0);
		// The ground's box has its top face at y = 0, where the ball's physics and prediction take the floor.
		BoxCollider ground = Child(root, "ground").AddComponent<BoxCollider>();
		ground.center = new Vector3(0f, -0.5f, 0f);
		ground.size = new Vector3(120f, 1f, 80f);
		stadium.ground = ground.transform;
		Set(stadium, "north", End(root, "north", 52f));
		Set(stadium, "south", End(root, "south", -52f));
		return root;
	}

	// One end of the pitch at x = end: the corner flags, the goal 7.32 wide along z and 2.44 high, 2 deep.
	static global::Stadium.Info End(GameObject root, string name, float end)
	{
		Func<string, float, float, float, Transform> at = (marker, x, y, z) =>
		{
			Transform t = Child(root, name + marker).transform;
			t.localPosition = new Vector3(x, y, z);
			return t;
		};
		float depth = end + Mathf.Sign(end) * 2f;
		return new global::Stadium.Info
		{
			cornerFlagL = at("CornerFlagL", end, 0f, 34f), cornerFlagR = at("CornerFlagR", end, 0f, -34f),
			goalPostBL = at("GoalPostBL", end, 0f, 3.66f), goalPostBR = at("GoalPostBR", end, 0f, -3.66f),
			goalPostTL = at("GoalPostTL", end, 2.44f, 3.66f), goalPostTR = at("GoalPostTR", end, 2.44f, -3.66f),
			goalPostDepthBL = at("GoalPostDepthBL", depth, 0f, 3.66f), goalPostDepthBR = at("GoalPostDepthBR", depth, 0f, -3.66f),
			goalCenter = at("GoalCenter", end, 1.22f, 0f), GoalArea = new Vector2(5.5f, 18.3f),
		};
	}

	static GameObject Footballer(string name)
	{
		GameObject root = Host.NewPrefab(name);
		// The rig's clips play on its Animation (no clip ships).
		root.AddComponent<Animation>();
		PlayerConfiguration conf = root.AddComponent<PlayerConfiguration>();
		PlayerRenderersCtrl renderers = root.AddComponent<PlayerRenderersCtrl>();
		Set(conf, "playerRenderersCtrl", renderers);
		Set(renderers, "renderersGroups", new PlayerRenderersCtrl.PlayerRenderers[0]);

		conf.bodyRenderer = Part(root, "body", true);
		conf.headRenderer = Part(root, "head", true);
		conf.shoesRenderer = Part(root, "shoes", false);
		conf.skinRenderer = Part(root, "skin", false);
		conf.hairRenderer = Part(root, "hair", false);
		conf.hairRenderer.gameObject.AddComponent<LodSkinnedMesh>().lodMeshes = new Mesh[1];
		conf.numberRenderer = Part(root, "number", false);
		conf.combinedSkinnedRenderer = Part(root, "combined", false);
		conf.combinedNoSkinnedRenderer = Child(root, "combinedNoSkin").AddComponent<MeshRenderer>();
		conf.hairNoSkinRenderer = Child(root, "hairNoSkin").AddComponent<MeshRenderer>();
		conf.hairNoSkinRenderer.gameObject.AddComponent<MeshFilter>();
		conf.hairNoSkinRenderer.gameObject.AddComponent<LodMesh>().lodMeshes = new Mesh[1];
		conf.combinedNoSkinnedRenderer.sharedMaterial = new Material((Shader)null);
		conf.hairNoSkinRenderer.sharedMaterial = new Material((Shader)null);
		conf.centerTarget = Child(root, "center").transform;
		conf.targetWaist = Child(root, "waist").transform;
		conf.targetHead = Child(root, "headTarget").transform;
		return root;
	}

	// A skinned part with a blank mesh and material; a blend-shaped part also has its Blendshaper and LOD.
	static SkinnedMeshRenderer Part(GameObject root, string name, bool blendShaped)
	{
		GameObject go = Child(root, name);
		SkinnedMeshRenderer renderer = go.AddComponent<SkinnedMeshRenderer>();
		renderer.sharedMesh = new Mesh { name = name };
		renderer.sharedMaterial = new Material((Shader)null);
		go.AddComponent<SkinnedMeshShading>();
		if (blendShaped)
		{
			Blendshaper blendshaper = go.AddComponent<Blendshaper>();
			Set(blendshaper, "targetGameObject", go);
			Set(blendshaper, "targetRenderer", renderer);
			go.AddComponent<LodSkinnedMesh>().lodMeshes = new Mesh[1];
		}
		return renderer;
	}

	static GameObject Child(GameObject root, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = root.transform;
		return go;
	}

	static object GetField(object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null)
				return f.GetValue(target);
		}
		return null;
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
