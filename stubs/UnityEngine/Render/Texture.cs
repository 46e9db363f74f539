// Stand-in for the Unity engine: Texture, Texture2D and RenderTexture. A Texture2D holds its
// pixels in memory (GetPixel/SetPixel(s)/Apply, PNG encoding); render textures hold their size.
// Nothing is rendered, so ReadPixels finds a blank (transparent black) target.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		ARGB32 = 5
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
	}

	public sealed class Texture2D : Texture
	{
		Color[] m_PixelData;
		Texture2D m_PixelsOwner;
		readonly TextureFormat m_Format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = Math.Max(0, width);
			this.height = Math.Max(0, height);
			m_Format = format;
			m_PixelData = new Color[this.width * this.height];
			m_PixelsOwner = this;
		}

		// A copy made by Instantiate (a plain member copy) takes its own pixels when it first touches them.
		Color[] m_Pixels
		{
			get
			{
				if (!ReferenceEquals(m_PixelsOwner, this))
				{
					m_PixelData = (Color[])m_PixelData.Clone();
					m_PixelsOwner = this;
				}
				return m_PixelData;
			}
		}

		public Color GetPixel(int x, int y)
		{
			if (width == 0 || height == 0)
				return new Color(0f, 0f, 0f, 0f);
			x = wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(x, 0, width - 1) : ((x % width) + width) % width;
			y = wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(y, 0, height - 1) : ((y % height) + height) % height;
			return m_Pixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width || y >= height)
				return;
			m_Pixels[y * width + x] = Store(color);
		}

		public Color[] GetPixels()
		{
			return (Color[])m_Pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			SetPixels(0, 0, width, height, colors);
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors == null || colors.Length < blockWidth * blockHeight)
				throw new ArgumentException("Array size must be at least width*height");
			if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height)
				throw new ArgumentException("Texture rectangle is out of bounds");
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					m_Pixels[(y + j) * width + x + i] = Store(colors[j * blockWidth + i]);
		}

		// Copies from the active render target; nothing is rendered, so the copied block is blank.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int w = (int)source.width;
			int h = (int)source.height;
			for (int j = 0; j < h; j++)
				for (int i = 0; i < w; i++)
					SetPixel(destX + i, destY + j, new Color(0f, 0f, 0f, 0f));
		}

		// Uploads to the GPU in Unity; the pixels already are where they are read from.
		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
		}

		public void Compress(bool highQuality)
		{
		}

		Color Store(Color c)
		{
			return m_Format == TextureFormat.RGB24 ? new Color(c.r, c.g, c.b, 1f) : c;
		}

		// An 8-bit RGBA PNG of the pixels, top row first as PNG wants (Unity's rows go bottom up).
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = m_Pixels[y * width + x];
					raw.WriteByte(ToByte(c.r));
					raw.WriteByte(ToByte(c.g));
					raw.WriteByte(ToByte(c.b));
					raw.WriteByte(ToByte(c.a));
				}
			}
			var packed = new MemoryStream();
			using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true))
				raw.WriteTo(z);

			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new List<byte>();
			header.AddRange(BigEndian(width));
			header.AddRange(BigEndian(height));
			header.AddRange(new byte[] { 8, 6, 0, 0, 0 });
			WriteChunk(png, "IHDR", header.ToArray());
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte ToByte(float f)
		{
			return (byte)Mathf.Clamp(Mathf.RoundToInt(f * 255f), 0, 255);
		}

		static byte[] BigEndian(int v)
		{
			return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			s.Write(BigEndian(data.Length), 0, 4);
			s.Write(typeBytes, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in typeBytes) crc = Crc(crc, b);
			foreach (byte b in data) crc = Crc(crc, b);
			s.Write(BigEndian((int)(crc ^ 0xFFFFFFFFu)), 0, 4);
		}

		static uint Crc(uint crc, byte b)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++)
				crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
			return crc;
		}
	}

	public sealed class RenderTexture : Texture
	{
		RenderTexture(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// A target of that size; nothing is drawn into it, so depth and format change nothing.
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			return new RenderTexture(width, height);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
		}

		// Tells Unity a restore without clear is meant; nothing to track here.
		public void MarkRestoreExpected()
		{
		}
	}
}
