using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Blendshape;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// The prefab assets that the first scene's TagBag names (prefabs are not written, so the host builds them):
/// a footballer is a rig of blank parts that holds the renderers, blend-shapers and LODs the scripts reach.
/// Given to Resources.Load through Host.AssetProvider.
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
		// Art that is not in the Resources folder is a blank placeholder.
		string name = path.Substring(path.LastIndexOf('/') + 1);
		if (type == typeof(Material) && !File.Exists(Path.Combine(Host.ResourcesPath, path + ".json")))
			return new Material((Shader)null) { name = name };
		if (type == typeof(Mesh))
			return new Mesh { name = name };
		if (type == typeof(Texture2D) || type == typeof(Texture))
			return new Texture2D(1, 1) { name = name };
		if (!footballers.Contains(path) || !type.IsAssignableFrom(typeof(GameObject)))
			return null;
		GameObject prefab;
		if (!built.TryGetValue(path, out prefab) || prefab == null)
			built[path] = prefab = Footballer(path.Substring(path.IndexOf('/') + 1));
		return prefab;
	}

	/// <summary>Sets up what the editor holds for a first-scene object (before its Awake).</summary>
	public static void SetUp(GameObject go)
	{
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

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
