// Stand-in for the Unity engine: Resources, reading the Resources folder (StandIn.Host.ResourcesPath).
// "A/b" is A/b.json, A/b.txt or A/b.bytes, loaded as a TextAsset, or as a ScriptableObject when the JSON describes
// one (see AssetJson.cs); the host may supply other assets (prefabs, ...) through StandIn.Host.AssetProvider.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] s_Extensions = { ".json", ".txt", ".bytes" };
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object cached;
			if (s_Loaded.TryGetValue(key, out cached) && Object.IsAlive(cached))
				return cached;
			// One asset whatever type it is asked as: a ScriptableObject that a field of its base type loaded is the same one.
			foreach (KeyValuePair<string, Object> loaded in s_Loaded)
				if (loaded.Key.EndsWith(":" + path, StringComparison.Ordinal) && systemTypeInstance.IsInstanceOfType(loaded.Value) && Object.IsAlive(loaded.Value))
					return loaded.Value;
			Object asset = null;
			if (StandIn.Host.AssetProvider != null)
				asset = StandIn.Host.AssetProvider(path, systemTypeInstance);
			string file = (object)asset == null ? FindFile(path) : null;
			if (file != null)
				asset = StandIn.AssetJson.TryLoad(file, systemTypeInstance);
			if (file != null && (object)asset == null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				asset = TextAsset.FromFile(file);
			if ((object)asset != null && !systemTypeInstance.IsInstanceOfType(asset))
				asset = null;
			if ((object)asset != null)
				s_Loaded[key] = asset;
			return asset;
		}

		public static Object[] LoadAll(string path)
		{
			return LoadAll(path, typeof(Object));
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> all = new List<Object>();
			string dir = Path.Combine(StandIn.Host.ResourcesPath, path.Replace('\\', '/'));
			if (Directory.Exists(dir))
			{
				foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
				{
					string ext = Path.GetExtension(file);
					if (!s_Extensions.Contains(ext))
						continue;
					string rel = Path.GetRelativePath(StandIn.Host.ResourcesPath, file);
					Object asset = Load(rel.Substring(0, rel.Length - ext.Length).Replace('\\', '/'), systemTypeInstance);
					if ((object)asset != null && !all.Contains(asset))
						all.Add(asset);
				}
			}
			else
			{
				Object single = Load(path, systemTypeInstance);
				if ((object)single != null)
					all.Add(single);
			}
			return all.ToArray();
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (string key in s_Loaded.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList())
				s_Loaded.Remove(key);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is unloaded and the operation is done before it is returned; Unity frees
			// unreferenced assets and completes the operation on a later frame.
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}

		static string FindFile(string path)
		{
			string basePath = Path.Combine(StandIn.Host.ResourcesPath, path.Replace('\\', '/'));
			foreach (string ext in s_Extensions)
				if (File.Exists(basePath + ext))
					return basePath + ext;
			return null;
		}
	}

	public class TextAsset : Object
	{
		byte[] m_Bytes;

		public TextAsset()
		{
			m_Bytes = new byte[0];
		}

		internal TextAsset(string name, byte[] bytes)
		{
			NameCore = name;
			m_Bytes = bytes;
		}

		internal static TextAsset FromFile(string file)
		{
			return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
		}

		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}

		public override string ToString()
		{
			return text;
		}
	}
}
