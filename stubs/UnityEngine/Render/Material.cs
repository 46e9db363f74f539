// Stand-in for the Unity engine: Material and Shader. A material keeps its shader and its
// properties by name (colours, floats, ints, vectors, textures, offsets and scales); nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		// The property tables, with the material they belong to: a copy made by Instantiate
		// (a plain member copy) shares them until it first touches them, then takes its own.
		sealed class Properties
		{
			public Dictionary<string, Color> colors = new Dictionary<string, Color>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
			public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
			public Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
			public Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
			public HashSet<string> keywords = new HashSet<string>();

			public Properties Clone()
			{
				Properties p = new Properties();
				p.colors = new Dictionary<string, Color>(colors);
				p.floats = new Dictionary<string, float>(floats);
				p.vectors = new Dictionary<string, Vector4>(vectors);
				p.textures = new Dictionary<string, Texture>(textures);
				p.offsets = new Dictionary<string, Vector2>(offsets);
				p.scales = new Dictionary<string, Vector2>(scales);
				p.keywords = new HashSet<string>(keywords);
				return p;
			}
		}

		Properties m_Props = new Properties();
		Material m_PropsOwner;
		int m_RenderQueue = -1;

		Properties P
		{
			get
			{
				if (!ReferenceEquals(m_PropsOwner, this))
				{
					m_Props = m_Props.Clone();
					m_PropsOwner = this;
				}
				return m_Props;
			}
		}

		public Shader shader;

		public Material(Shader shader)
		{
			m_PropsOwner = this;
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			m_Props = source.P.Clone();
			m_PropsOwner = this;
			m_RenderQueue = source.m_RenderQueue;
		}

		// Unity compiles the shader source; the stand-in keeps a shader named as the source names it.
		public Material(string contents)
		{
			m_PropsOwner = this;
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
			// Unity logs an error when the material's shader has no colour property of that name.
			// This stub knows no shader properties, so any name that was never set quietly gives
			// transparent black, and the other getters likewise give their defaults.
			return P.colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}

		public void SetColor(string propertyName, Color value)
		{
			P.colors[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float f;
			return P.floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		public void SetFloat(string propertyName, float value)
		{
			P.floats[propertyName] = value;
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
			return P.vectors.TryGetValue(propertyName, out v) ? v : new Vector4(0f, 0f, 0f, 0f);
		}

		public void SetVector(string propertyName, Vector4 value)
		{
			P.vectors[propertyName] = value;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return P.textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture value)
		{
			P.textures[propertyName] = value;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return P.offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0f, 0f);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			P.offsets[propertyName] = offset;
		}

		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return P.scales.TryGetValue(propertyName, out v) ? v : new Vector2(1f, 1f);
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			P.scales[propertyName] = scale;
		}

		public void EnableKeyword(string keyword)
		{
			P.keywords.Add(keyword);
		}

		public void DisableKeyword(string keyword)
		{
			P.keywords.Remove(keyword);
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

		internal Shader(string name)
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
