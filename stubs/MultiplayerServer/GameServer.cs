// Stand-in for the game's multiplayer server: a plain HTTP/1.1 server on 127.0.0.1.
// It answers both origin-form requests ("GET /api/...") and the absolute-form requests that an
// HTTP client sends to a proxy ("GET http://host/api/..."), so the game reaches it through
// HTTP_PROXY whatever host its code names. An https request comes through HTTPS_PROXY as
// "CONNECT host:443", then TLS with a certificate for that host, signed by a root certificate
// that the server makes at start and writes to CertificateFile. One request per connection.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace MultiplayerServer
{
	public class GameServer : IDisposable
	{
		private TcpListener listener;
		private Thread acceptThread;
		private volatile bool running;
		private X509Certificate2 root;

		public GameServer()
		{
			State = new GameState();
		}

		/// <summary>Players, profiles and matches the server keeps.</summary>
		public GameState State { get; private set; }

		public int Port { get; private set; }

		/// <summary>The root certificate (PEM) that signs the server's certificates, for the client to trust.</summary>
		public string CertificateFile { get; private set; }

		/// <summary>The addresses of the requests served, https for those that came over TLS.</summary>
		public readonly ConcurrentQueue<Uri> Served = new ConcurrentQueue<Uri>();

		/// <summary>The value for HTTP_PROXY and HTTPS_PROXY (or a WebProxy) that sends requests here.</summary>
		public string ProxyUrl { get { return "http://127.0.0.1:" + Port; } }

		/// <summary>Starts listening on 127.0.0.1; port 0 picks a free port.</summary>
		public void Start(int port = 0)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			CertificateRequest request = new CertificateRequest("CN=Multiplayer server stand-in", ECDsa.Create(), HashAlgorithmName.SHA256);
			request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
			root = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
			CertificateFile = Path.Combine(Path.GetTempPath(), "multiplayer-server-" + Port + ".pem");
			File.WriteAllText(CertificateFile, root.ExportCertificatePem());
			running = true;
			acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "MultiplayerServer" };
			acceptThread.Start();
		}

		public void Stop()
		{
			running = false;
			if (listener != null)
			{
				listener.Stop();
				listener = null;
			}
		}

		public void Dispose()
		{
			Stop();
		}

		private void AcceptLoop()
		{
			while (running)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				// A thread of its own per connection, so a busy thread pool (the client's) never delays
				// the answer.
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					Stream stream = client.GetStream();
					string requestLine = ReadLine(stream);
					if (string.IsNullOrEmpty(requestLine))
						return;

					string tunnelHost = null;
					if (requestLine.StartsWith("CONNECT "))
					{
						tunnelHost = requestLine.Split(' ')[1].Split(':')[0];
						while (!string.IsNullOrEmpty(ReadLine(stream)))
						{
						}
						byte[] established = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
						stream.Write(established, 0, established.Length);
						SslStream tls = new SslStream(stream);
						tls.AuthenticateAsServer(CertificateFor(tunnelHost));
						stream = tls;
						requestLine = ReadLine(stream);
					}

					Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					string line;
					while (!string.IsNullOrEmpty(line = ReadLine(stream)))
					{
						int colon = line.IndexOf(':');
						if (colon > 0)
							headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
					}

					byte[] body = new byte[0];
					string lengthText;
					if (headers.TryGetValue("Content-Length", out lengthText) && int.Parse(lengthText) > 0)
					{
						body = new byte[int.Parse(lengthText)];
						int read = 0;
						while (read < body.Length)
						{
							int n = stream.Read(body, read, body.Length - read);
							if (n <= 0)
								break;
							read += n;
						}
					}

					string[] parts = requestLine.Split(' ');
					string target = parts.Length > 1 ? parts[1] : "/";
					Uri uri = target.StartsWith("/") ? new Uri((tunnelHost != null ? "https://" + tunnelHost : "http://127.0.0.1") + target) : new Uri(target);
					Served.Enqueue(uri);

					string json = State.Handle(parts[0], uri.AbsolutePath, ParseQuery(uri.Query), Encoding.UTF8.GetString(body));
					byte[] content = Encoding.UTF8.GetBytes(json);
					string head = "HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
					byte[] headBytes = Encoding.ASCII.GetBytes(head);
					stream.Write(headBytes, 0, headBytes.Length);
					stream.Write(content, 0, content.Length);
					stream.Flush();
				}
				catch (IOException)
				{
				}
				catch (AuthenticationException)
				{
				}
			}
		}

		/// <summary>A certificate for the host, with its key, signed by the root.</summary>
		private X509Certificate2 CertificateFor(string host)
		{
			ECDsa key = ECDsa.Create();
			CertificateRequest request = new CertificateRequest("CN=" + host, key, HashAlgorithmName.SHA256);
			SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
			names.AddDnsName(host);
			request.CertificateExtensions.Add(names.Build());
			return request.Create(root, root.NotBefore, root.NotAfter, RandomNumberGenerator.GetBytes(8)).CopyWithPrivateKey(key);
		}

		private static string ReadLine(Stream stream)
		{
			StringBuilder builder = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				if (b == '\n')
					break;
				if (b != '\r')
					builder.Append((char)b);
			}
			return builder.ToString();
		}

		private static Dictionary<string, string> ParseQuery(string query)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			foreach (string pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = Uri.UnescapeDataString(eq >= 0 ? pair.Substring(0, eq) : pair);
				result[key] = eq >= 0 ? Uri.UnescapeDataString(pair.Substring(eq + 1)) : string.Empty;
			}
			return result;
		}
	}
}
