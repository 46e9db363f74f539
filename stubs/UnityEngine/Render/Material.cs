// Stand-in for the Unity engine: Material and Shader. A material keeps its shader and its
// properties by name (colours, floats, ints, vectors, textures, offsets and scales); nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();
		readonly HashSet<string> m_Keywords = new HashSet<string>();
		int m_RenderQueue = -1;

		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (var p in source.m_Colors) m_Colors[p.Key] = p.Value;
			foreach (var p in source.m_Floats) m_Floats[p.Key] = p.Value;
			foreach (var p in source.m_Vectors) m_Vectors[p.Key] = p.Value;
			foreach (var p in source.m_Textures) m_Textures[p.Key] = p.Value;
			foreach (var p in source.m_Offsets) m_Offsets[p.Key] = p.Value;
			foreach (var p in source.m_Scales) m_Scales[p.Key] = p.Value;
			m_Keywords.UnionWith(source.m_Keywords);
			m_RenderQueue = source.m_RenderQueue;
		}

		// Unity compiles the shader source; the stand-in keeps a shader named as the source names it.
		public Material(string contents)
		{
			string shaderName = contents ?? string.Empty;
			int start = shaderName.IndexOf('"');
			int end = start >= 0 ? shaderName.IndexOf('"', start + 1) : -1;
			shader = new Shader(end > start ? shaderName.Substring(start + 1, end - start - 1) : string.Empty);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { return GetTextureScale("_MainTex"); }
			set { SetTextureScale("_MainTex", value); }
		}

		// -1 means "the shader's own queue" (2000, geometry, for the stand-in's shaders).
		public int renderQueue
		{
			get { return m_RenderQueue >= 0 ? m_RenderQueue : 2000; }
			set { m_RenderQueue = value; }
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}

		public void SetColor(string propertyName, Color value)
		{
			m_Colors[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float f;
			return m_Floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		public void SetFloat(string propertyName, float value)
		{
			m_Floats[propertyName] = value;
		}

		public int GetInt(string propertyName)
		{
			return (int)GetFloat(propertyName);
		}

		public void SetInt(string propertyName, int value)
		{
			SetFloat(propertyName, value);
		}

		public Vector4 GetVector(string propertyName)
		{
			Vector4 v;
			return m_Vectors.TryGetValue(propertyName, out v) ? v : new Vector4(0f, 0f, 0f, 0f);
		}

		public void SetVector(string propertyName, Vector4 value)
		{
			m_Vectors[propertyName] = value;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture value)
		{
			m_Textures[propertyName] = value;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return m_Offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0f, 0f);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			m_Offsets[propertyName] = offset;
		}

		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return m_Scales.TryGetValue(propertyName, out v) ? v : new Vector2(1f, 1f);
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			m_Scales[propertyName] = scale;
		}

		public void EnableKeyword(string keyword)
		{
			m_Keywords.Add(keyword);
		}

		public void DisableKeyword(string keyword)
		{
			m_Keywords.Remove(keyword);
		}

		// Unity readies the pass for GL drawing; nothing is drawn here.
		public bool SetPass(int pass)
		{
			return true;
		}
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, float> s_GlobalFloats = new Dictionary<string, float>();
		static readonly Dictionary<string, Vector4> s_GlobalVectors = new Dictionary<string, Vector4>();
		static readonly HashSet<string> s_Keywords = new HashSet<string>();

		public Shader(string name)
		{
			this.name = name;
		}

		public static void SetGlobalFloat(string propertyName, float value)
		{
			s_GlobalFloats[propertyName] = value;
		}

		public static void SetGlobalVector(string propertyName, Vector4 value)
		{
			s_GlobalVectors[propertyName] = value;
		}

		public static void EnableKeyword(string keyword)
		{
			s_Keywords.Add(keyword);
		}

		public static void DisableKeyword(string keyword)
		{
			s_Keywords.Remove(keyword);
		}
	}
}
