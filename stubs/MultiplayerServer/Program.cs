// Stand-in for the game's multiplayer server: starts the in-memory server by hand.
// `dotnet run --project stubs/MultiplayerServer [port]`, then run the game with
// HTTP_PROXY and HTTPS_PROXY=http://127.0.0.1:<port> so that its requests reach this server, and
// UNITY_STANDIN_TRUSTED_CERT naming the root certificate file it prints, so that its https is trusted.
using System;

namespace MultiplayerServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
			using (GameServer server = new GameServer())
			{
				server.Start(port);
				Console.WriteLine("Multiplayer server stand-in listening; set HTTP_PROXY=" + server.ProxyUrl + " HTTPS_PROXY=" + server.ProxyUrl + " UNITY_STANDIN_TRUSTED_CERT=" + server.CertificateFile);
				Console.WriteLine("Press Enter to stop.");
				Console.ReadLine();
			}
		}
	}
}
