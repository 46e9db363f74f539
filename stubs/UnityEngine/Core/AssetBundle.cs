// Stand-in for the Unity engine: AssetBundle. A bundle here is a zip archive; each entry is an asset named by its
// path without extension (also found by its bare file name), loaded as a TextAsset, as a ScriptableObject when its
// JSON describes one (AssetJson.cs), or as a blank texture when asked for as one.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> m_Entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		internal static AssetBundle FromBytes(byte[] data)
		{
			AssetBundle bundle = new AssetBundle();
			try
			{
				using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
				{
					foreach (ZipArchiveEntry e in zip.Entries)
					{
						if (e.FullName.EndsWith("/"))
							continue;
						MemoryStream ms = new MemoryStream();
						using (Stream s = e.Open())
							s.CopyTo(ms);
						string full = e.FullName.Substring(0, e.FullName.Length - Path.GetExtension(e.FullName).Length);
						bundle.m_Entries[full] = ms.ToArray();
					}
				}
			}
			catch (InvalidDataException)
			{
				return null;
			}
			return bundle;
		}

		string Key(string name)
		{
			if (m_Entries.ContainsKey(name))
				return name;
			return m_Entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileName(k), name, StringComparison.OrdinalIgnoreCase));
		}

		public bool Contains(string name)
		{
			return Key(name) != null;
		}

		public Object Load(string name)
		{
			return Load(name, typeof(Object));
		}

		public Object Load(string name, Type type)
		{
			string key = Key(name);
			bool texture = typeof(Texture).IsAssignableFrom(type);
			if (key == null || !(texture || type.IsAssignableFrom(typeof(TextAsset))))
				return null;
			Object asset;
			if (!m_Loaded.TryGetValue(key, out asset))
			{
				// Art is not decoded: an entry asked for as a texture is a blank placeholder of its name. An entry that
				// describes a ScriptableObject loads as one, as from the Resources folder.
				asset = texture ? new Texture2D(1, 1) { name = Path.GetFileName(key) }
					: StandIn.AssetJson.TryParse(Path.GetFileName(key), Encoding.UTF8.GetString(m_Entries[key]), type) ?? new TextAsset(Path.GetFileName(key), m_Entries[key]);
				m_Loaded[key] = asset;
			}
			return asset;
		}

		public AssetBundleRequest LoadAsync(string name, Type type)
		{
			AssetBundleRequest request = new AssetBundleRequest();
			request.m_Asset = Load(name, type);
			request.Complete();
			return request;
		}

		public Object[] LoadAll()
		{
			return LoadAll(typeof(Object));
		}

		public Object[] LoadAll(Type type)
		{
			return m_Entries.Keys.ToList().Select(k => Load(k, type)).Where(o => (object)o != null).ToArray();
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (Object o in m_Loaded.Values)
					o.m_Destroyed = true;
			m_Loaded.Clear();
			m_Entries.Clear();
			m_Destroyed = true;
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal Object m_Asset;

		public Object asset
		{
			get { return m_Asset; }
		}
	}
}
