// Stand-in for the game's multiplayer server: starts the in-memory server by hand.
// `dotnet run --project stubs/MultiplayerServer [port]`, then run the game with
// HTTP_PROXY=http://127.0.0.1:<port> so that its requests reach this server.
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
				Console.WriteLine("Multiplayer server stand-in listening; set HTTP_PROXY=" + server.ProxyUrl);
				Console.WriteLine("Press Enter to stop.");
				Console.ReadLine();
			}
		}
	}
}
