using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using Blendshape;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// What the editor holds and the host does not get written (prefabs, scene objects' settings), built of blank parts:
/// the footballer rigs that the first scene's TagBag names (the renderers, blend-shapers and LODs the scripts reach),
/// the main menu's page prefabs, and the settings of first-scene objects. Given to Resources.Load through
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
		KeyValuePair<Type, string> page;
		bool isPage = pages.TryGetValue(path, out page);
		if (!(isPage || footballers.Contains(path)) || !type.IsAssignableFrom(typeof(GameObject)))
			return null;
		GameObject prefab;
		if (!built.TryGetValue(path, out prefab) || prefab == null)
			built[path] = prefab = isPage ? Page(path, page.Key, page.Value) : Footballer(path.Substring(path.IndexOf('/') + 1));
		return prefab;
	}

	// The menu pages that the main menu shows, each a prefab of its own: the page's class and content id.
	static readonly Dictionary<string, KeyValuePair<Type, string>> pages = new Dictionary<string, KeyValuePair<Type, string>>
	{
		{ StaticConf.Game.MenuSubsistem.subsistemMainMenu, new KeyValuePair<Type, string>(typeof(UIMenu.MainMenuContent), "MainMenuContent") },
		{ StaticConf.Game.MenuContentResources.MainBackgroundContentPrefab, new KeyValuePair<Type, string>(typeof(UIMenu.MainBackgroundContent), "MainBackgroundMenuContent") },
	};

	// A page prefab: the subsystem that puts it under "UI Root", and the page with blank widgets; its atlas
	// configurator lists the atlases that Conf/Atlas/AtlasConf names for the content, each a blank UIAtlas.
	static GameObject Page(string path, Type type, string contentId)
	{
		GameObject root = Host.NewPrefab(path);
		UIMenu.IMenuSubsistem subsistem = root.AddComponent<UIMenu.IMenuSubsistem>();
		Component page = Child(root, type.Name).AddComponent(type);
		Fill(page, 2);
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
		Set(subsistem, "parentName", "UI Root");
		Set(subsistem, "menuContent", page);
		Fill(subsistem, 0);
		return root;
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
				object value = Blank(f.IsDefined(typeof(SerializeField), false) ? target as Component : null, f.FieldType, f.Name, depth);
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
			return Child(owner.gameObject, name);
		if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Component) && type != typeof(MonoBehaviour))
		{
			Component part = Child(owner.gameObject, name).AddComponent(type);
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
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
