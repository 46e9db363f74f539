using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Multiplayer;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The requests run in the engine's frame loop, which is not shared between threads: these tests
	/// run alone, after the tests that run side by side.
	/// </summary>
	[CollectionDefinition("Multiplayer server", DisableParallelization = true)]
	public class MultiplayerServerCollection
	{
	}

	/// <summary>
	/// Multiplayer through the game's own session, caches, policies and commands, against the
	/// server stand-in (stubs/MultiplayerServer). The game's code names its own server addresses;
	/// the requests reach the stand-in because HttpClient's default proxy (the setting that
	/// HTTP_PROXY and HTTPS_PROXY fill) points at it, and the WWW stand-in trusts the stand-in's
	/// root certificate (UNITY_STANDIN_TRUSTED_CERT).
	/// </summary>
	[Collection("Multiplayer server")]
	public class MultiplayerTests
	{
		static readonly MultiplayerServer.GameServer server;

		static MultiplayerTests()
		{
			server = new MultiplayerServer.GameServer();
			server.Start();
			HttpClient.DefaultProxy = new WebProxy(server.ProxyUrl);
			Environment.SetEnvironmentVariable("UNITY_STANDIN_TRUSTED_CERT", server.CertificateFile);
		}

		/// <summary>
		/// Runs frames (coroutines carry the requests) until done or 10 seconds have passed; game
		/// time follows the clock, as in the game, so the requests' own timeouts keep their length.
		/// </summary>
		static void RunFrames(Func<bool> done)
		{
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			double last = 0;
			while (!done() && clock.Elapsed.TotalSeconds < 10)
			{
				System.Threading.Thread.Sleep(5);
				double now = clock.Elapsed.TotalSeconds;
				Host.Frame((float)(now - last));
				last = now;
			}
		}

		/// <summary>Runs frames until a callback has answered.</summary>
		static T Wait<T>(Action<Action<T>, Action<MultiplayerCommandError, string>> call) where T : class
		{
			T result = null;
			string error = null;
			call(r => result = r, (type, message) => error = type + ": " + message);
			RunFrames(() => result != null || error != null);
			Assert.Null(error);
			Assert.NotNull(result);
			return result;
		}

		static Session Connect(string facebookId, string name)
		{
			Session session = new Session(new SessionAuth(facebookId, "token-" + facebookId), new Player(facebookId, name, string.Empty));
			Wait<Player>((done, failed) => { session.OnConnectError += failed; session.Connect(done); });
			return session;
		}

		static Profile CreateProfile(Session session, string name)
		{
			Profile profile = new Profile();
			profile.name = name;
			return Wait<List<Profile>>((done, failed) => session.profiles.SyncProfile(profile, done, failed))[0];
		}

		[Fact]
		public void SessionProfilesMatchAndTurnGoThroughTheServer()
		{
			Session home = Connect("fb-home", "Home");
			Session away = Connect("fb-away", "Away");
			Assert.False(string.IsNullOrEmpty(home.playerId));
			Assert.NotEqual(home.playerId, away.playerId);

			Profile homeProfile = CreateProfile(home, "Home Player");
			Profile awayProfile = CreateProfile(away, "Away Player");
			Assert.True(homeProfile.serverCompliant);
			Assert.Equal("Home Player", homeProfile.name);

			Match match = Wait<List<Match>>((done, failed) => home.matches.CreateMatch(new Match(homeProfile, awayProfile), homeProfile, done, failed))[0];
			Assert.True(match.serverCompliant);
			Assert.Equal(2, match.profilesCount);
			Assert.True(match.IsPlayable());
			Assert.False(match.IsPlayedBy(homeProfile));

			// Home plays its slot of the first turn.
			Slot slot = match.currentTurn.GetSlotByProfileId(homeProfile.serverId);
			slot.PlayerGoal = 3;
			slot.OpponentGoal = 1;
			Wait<List<Match>>((done, failed) => home.matches.UpdateSlot(match, homeProfile, false, false, done, failed));

			// Away reads the match back: home has played, away has not, the goals are there.
			List<Match> awayMatches = Wait<List<Match>>((done, failed) => away.matches.RetrieveMatches(awayProfile, null, null, done, failed));
			Match readBack = Assert.Single(awayMatches);
			Assert.Equal(match.serverId, readBack.serverId);
			Assert.True(readBack.IsPlayedBy(homeProfile));
			Assert.False(readBack.IsPlayedBy(awayProfile));
			Assert.Equal(3, readBack.currentTurn.GetSlotByProfileId(homeProfile.serverId).PlayerGoal);
			Assert.Equal(1, readBack.currentTurn.GetSlotByProfileId(homeProfile.serverId).OpponentGoal);
			Assert.Equal("Home Player", readBack.GetProfileByServerId(homeProfile.serverId).name);
		}

		[Fact]
		public void SessionAuthGoesOverTls()
		{
			Connect("fb-tls", "Tls");
			Assert.Contains(server.Served, uri => uri.AbsolutePath == "/api/auth" && uri.Scheme == "https");
		}

		[Fact]
		public void ServerErrorReachesTheCallerAsProtocolError()
		{
			Session home = Connect("fb-error", "Error");
			Profile profile = CreateProfile(home, "Error Player");

			// A match the server never issued: the server answers with an error envelope (no rows).
			Match unknown = new Match(new ServerMatch(ServerObject<ServerMatch>.INVALID_ID, 0, ServerMatchStatus.ACTIVE, new List<ServerProfile>(), new List<ServerPlayer>(), new List<ServerTurn>(), null, profile.serverId, null, null));
			MultiplayerCommandError errorType = MultiplayerCommandError.NoError;
			string errorMessage = null;
			home.matches.JoinMatch(unknown, profile, null, (type, message) => { errorType = type; errorMessage = message; });
			RunFrames(() => errorMessage != null);

			Assert.Equal(MultiplayerCommandError.ProtocolError, errorType);
			Assert.Equal("match not found", errorMessage);
		}
	}
}
