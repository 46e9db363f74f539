// Stand-in for the Unity engine: WWW and WWWForm, making real HTTP requests with HttpClient (which honours the
// HTTP_PROXY/HTTPS_PROXY/NO_PROXY variables; an https server's certificate may also chain to the root certificate
// in the PEM file that UNITY_STANDIN_TRUSTED_CERT names), or reading file:// and jar:file:// urls from disk (a file,
// or a folder of text assets that stands for a bundle). Asset bundles
// download into a cache in the host's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable, IStandInAwaitable
	{
		static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = CheckCertificate });

		readonly string m_Url;
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
		AssetBundle m_AssetBundle;
		readonly bool m_IsBundle;

		public WWW(string url)
		{
			m_Url = url;
			Start(HttpMethod.Get, null, null, null);
		}

		public WWW(string url, WWWForm form)
		{
			m_Url = url;
			Start(HttpMethod.Post, form.data, form.headers, null);
		}

		public WWW(string url, byte[] postData)
		{
			m_Url = url;
			Start(postData == null ? HttpMethod.Get : HttpMethod.Post, postData, null, null);
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			Start(postData == null ? HttpMethod.Get : HttpMethod.Post, postData, headers, null);
		}

		WWW(string url, string cacheFile)
		{
			m_Url = url;
			m_IsBundle = true;
			if (File.Exists(cacheFile))
				Finish(File.ReadAllBytes(cacheFile), null);
			else
				Start(HttpMethod.Get, null, null, cacheFile);
		}

		// The usual checks; a chain that they cannot trust passes when it ends at the root in UNITY_STANDIN_TRUSTED_CERT.
		static bool CheckCertificate(HttpRequestMessage request, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors errors)
		{
			string trusted = Environment.GetEnvironmentVariable("UNITY_STANDIN_TRUSTED_CERT");
			if (errors != SslPolicyErrors.RemoteCertificateChainErrors || string.IsNullOrEmpty(trusted))
				return errors == SslPolicyErrors.None;
			using (X509Chain own = new X509Chain())
			{
				own.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
				own.ChainPolicy.CustomTrustStore.Add(X509Certificate2.CreateFromPem(File.ReadAllText(trusted)));
				own.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
				return own.Build(certificate);
			}
		}

		// Downloads the bundle, or takes it from the cache when that version was downloaded before.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string hash = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url)));
			return new WWW(url, Path.Combine(Caching.Folder, hash + "_" + version));
		}

		void Start(HttpMethod method, byte[] body, Dictionary<string, string> headers, string cacheFile)
		{
			// jar:file://APP!/PATH reads PATH inside the installed application (here the folder that
			// Application.dataPath names); file:// reads a local file.
			if (m_Url.StartsWith("jar:file://") || m_Url.StartsWith("file://"))
			{
				string local = m_Url.Substring(m_Url.IndexOf("file://") + 7).Replace("!/", "/");
				if (File.Exists(local))
					Finish(File.ReadAllBytes(local), null);
				else if (Directory.Exists(local))
				{
					// A bundle shipped as a folder of its text assets: zipped here, as a built bundle is.
					MemoryStream zip = new MemoryStream();
					ZipFile.CreateFromDirectory(local, zip);
					Finish(zip.ToArray(), null);
				}
				else
					Finish(new byte[0], "Couldn't open file " + local);
				return;
			}
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(method, m_Url);
			}
			catch (Exception e)
			{
				Finish(new byte[0], e.Message);
				return;
			}
			if (body != null)
				request.Content = new ByteArrayContent(body);
			if (headers != null)
			{
				foreach (KeyValuePair<string, string> h in headers)
				{
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
					{
						request.Content.Headers.Remove(h.Key);
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
			}
			if (request.Content != null && request.Content.Headers.ContentType == null)
				request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			System.Threading.Interlocked.Increment(ref StandIn.Host.RequestsInFlight);
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage response = await s_Client.SendAsync(request))
					{
						byte[] data = await response.Content.ReadAsByteArrayAsync();
						Dictionary<string, string> rh = new Dictionary<string, string>();
						rh["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
						foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers.Concat(response.Content.Headers))
							rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						m_ResponseHeaders = rh;
						string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
						if (error == null && cacheFile != null)
							File.WriteAllBytes(cacheFile, data);
						Finish(data, error);
					}
				}
				catch (Exception e)
				{
					Finish(new byte[0], e.InnerException != null ? e.InnerException.Message : e.Message);
				}
				System.Threading.Interlocked.Decrement(ref StandIn.Host.RequestsInFlight);
			});
		}

		void Finish(byte[] data, string error)
		{
			m_Bytes = data;
			m_Error = error;
			m_Done = true;
		}

		public string url
		{
			get { return m_Url; }
		}

		public bool isDone
		{
			get { return m_Done; }
		}

		bool IStandInAwaitable.IsDone
		{
			get { return m_Done; }
		}

		/// <summary>
		/// Only 0 before the request ends and 1 after, unlike Unity's WWW, which also reports the
		/// share downloaded while the request runs.
		/// </summary>
		public float progress
		{
			get { return m_Done ? 1f : 0f; }
		}

		public string error
		{
			get { return m_Done ? m_Error : null; }
		}

		public byte[] bytes
		{
			get { return m_Done ? m_Bytes : new byte[0]; }
		}

		public int bytesDownloaded
		{
			get { return bytes.Length; }
		}

		public string text
		{
			get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : string.Empty; }
		}

		public Dictionary<string, string> responseHeaders
		{
			get { return m_Done ? m_ResponseHeaders : new Dictionary<string, string>(); }
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (m_AssetBundle == null && m_Done && m_Error == null)
					m_AssetBundle = AssetBundle.FromBytes(m_Bytes);
				return m_AssetBundle;
			}
		}

		// The downloaded image, blank at the size that a PNG header gives (images are not decoded here).
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G';
				// A JPEG, which Unity decodes, is not read here, so it gives an 8 by 8 texture
				// like any other data that is not a PNG.
				int w = png ? (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19] : 8;
				int h = png ? (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23] : 8;
				return new Texture2D(w, h);
			}
		}

		// The downloaded sound; sounds are not decoded here, so the clip is silent.
		public AudioClip GetAudioClip(bool threeD)
		{
			// threeD is ignored here, unlike Unity, where it makes the clip a 3D sound.
			AudioClip clip = new AudioClip();
			clip.name = m_Url;
			return clip;
		}

		/// <summary>
		/// The body is empty: a request that is still running goes on to finish, whereas Unity's
		/// Dispose aborts the download and frees it.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		readonly List<Tuple<string, byte[], string, string>> m_Files = new List<Tuple<string, byte[], string, string>>();
		readonly string m_Boundary = "standin" + Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			m_Files.Add(Tuple.Create(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> h = new Dictionary<string, string>();
				h["Content-Type"] = m_Files.Count == 0
					? "application/x-www-form-urlencoded"
					: "multipart/form-data; boundary=\"" + m_Boundary + "\"";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				if (m_Files.Count == 0)
					return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
				MemoryStream ms = new MemoryStream();
				Action<string> write = s =>
				{
					byte[] b = Encoding.UTF8.GetBytes(s);
					ms.Write(b, 0, b.Length);
				};
				foreach (KeyValuePair<string, string> f in m_Fields)
					write("--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n" + f.Value + "\r\n");
				foreach (Tuple<string, byte[], string, string> file in m_Files)
				{
					write("--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + file.Item1 + "\"; filename=\"" + file.Item3 + "\"\r\nContent-Type: " + file.Item4 + "\r\n\r\n");
					ms.Write(file.Item2, 0, file.Item2.Length);
					write("\r\n");
				}
				write("--" + m_Boundary + "--\r\n");
				return ms.ToArray();
			}
		}
	}

	public static class Caching
	{
		internal static string Folder
		{
			get
			{
				string dir = Path.Combine(StandIn.Host.DataPath, "BundleCache");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static bool enabled
		{
			get { return true; }
		}

		public static bool ready
		{
			get { return true; }
		}

		public static bool CleanCache()
		{
			try
			{
				Directory.Delete(Folder, true);
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}
	}
}
