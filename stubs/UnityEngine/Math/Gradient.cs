// Stand-in for the Unity engine: Gradient with its colour and alpha keys (blended linearly).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time)
		{
			color = col;
			this.time = time;
		}
	}

	[Serializable]
	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time)
		{
			this.alpha = alpha;
			this.time = time;
		}
	}

	[Serializable]
	public class Gradient
	{
		GradientColorKey[] m_ColorKeys = new GradientColorKey[] { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		GradientAlphaKey[] m_AlphaKeys = new GradientAlphaKey[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public GradientColorKey[] colorKeys
		{
			get { return (GradientColorKey[])m_ColorKeys.Clone(); }
		}


		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			m_ColorKeys = Sorted(colorKeys);
			m_AlphaKeys = Sorted(alphaKeys);
		}

		static GradientColorKey[] Sorted(GradientColorKey[] keys)
		{
			GradientColorKey[] copy = keys == null ? new GradientColorKey[0] : (GradientColorKey[])keys.Clone();
			Array.Sort(copy, (a, b) => a.time.CompareTo(b.time));
			return copy;
		}

		static GradientAlphaKey[] Sorted(GradientAlphaKey[] keys)
		{
			GradientAlphaKey[] copy = keys == null ? new GradientAlphaKey[0] : (GradientAlphaKey[])keys.Clone();
			Array.Sort(copy, (a, b) => a.time.CompareTo(b.time));
			return copy;
		}

		/// <summary>
		/// This stub always blends linearly between neighbouring keys. Unity's Gradient can also
		/// step between fixed colours through its mode property, which this stub does not have.
		/// </summary>
		public Color Evaluate(float time)
		{
			Color c = Color.white;
			int n = m_ColorKeys.Length;
			if (n > 0)
			{
				if (time <= m_ColorKeys[0].time) c = m_ColorKeys[0].color;
				else if (time >= m_ColorKeys[n - 1].time) c = m_ColorKeys[n - 1].color;
				else
				{
					int i = 1;
					while (m_ColorKeys[i].time < time) i++;
					GradientColorKey k0 = m_ColorKeys[i - 1];
					GradientColorKey k1 = m_ColorKeys[i];
					float span = k1.time - k0.time;
					float t = span <= 0f ? 1f : (time - k0.time) / span;
					c = k0.color + (k1.color - k0.color) * t;
				}
			}
			float alpha = 1f;
			int m = m_AlphaKeys.Length;
			if (m > 0)
			{
				if (time <= m_AlphaKeys[0].time) alpha = m_AlphaKeys[0].alpha;
				else if (time >= m_AlphaKeys[m - 1].time) alpha = m_AlphaKeys[m - 1].alpha;
				else
				{
					int i = 1;
					while (m_AlphaKeys[i].time < time) i++;
					GradientAlphaKey k0 = m_AlphaKeys[i - 1];
					GradientAlphaKey k1 = m_AlphaKeys[i];
					float span = k1.time - k0.time;
					alpha = span <= 0f ? k1.alpha : Mathf.Lerp(k0.alpha, k1.alpha, (time - k0.time) / span);
				}
			}
			c.a = alpha;
			return c;
		}
	}
}
