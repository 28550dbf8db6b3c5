using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>
	/// Each test runs the games service stand-in on a free port, with URL_MAP pointing the page at it.
	/// </summary>
	public class OtherGamesTests : IDisposable {
		/// <summary>
		/// The buffer is written from the process output thread and read by the test thread, so
		/// every access locks it.
		/// </summary>
		readonly StringBuilder served = new StringBuilder();
		Process server;

		public OtherGamesTests() {
			HostSession.usePrefsFile();
		}

		public void Dispose() {
			// Clearing URL_MAP keeps the mapping from reaching tests that do not start a server.
			Environment.SetEnvironmentVariable("URL_MAP", null);
			if (server != null) {
				server.Kill();
				server.WaitForExit();
				server.Dispose();
			}
		}

		static int freePort() {
			// Port 0 makes the OS pick an unused port, which is read back and released for the
			// server to bind.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		static void mapGamesTo(int port) {
			Environment.SetEnvironmentVariable("URL_MAP", "https://games.example=http://127.0.0.1:" + port);
		}

		HostSession otherGames(string platform = "LinuxPlayer") {
			if (server == null) {
				int port = freePort();
				// The server binaries are found by swapping tests/Game.Tests for stubs/GamesServer
				// in this test's output path.
				string folder = AppContext.BaseDirectory.Replace(Path.Combine("tests", "Game.Tests"), Path.Combine("stubs", "GamesServer"));
				server = Process.Start(new ProcessStartInfo("dotnet", "GamesServer.dll --port " + port) { WorkingDirectory = folder, RedirectStandardOutput = true });
				server.OutputDataReceived += (sender, line) => { lock (served) served.AppendLine(line.Data); };
				server.BeginOutputReadLine();
				// The page is opened only after the server prints "listening", so the first
				// request is not refused.
				waitForServer("listening");
				mapGamesTo(port);
			}
			HostSession host = new HostSession("--platform", platform);
			// The short wait gives the page a moment to fetch and show its content.
			host.run("click Other Games", "wait 0.1");
			return host;
		}

		string serverOutput { get { lock (served) { return served.ToString(); } } }

		void waitForServer(string line) {
			// This polls at most 100 times, 50 ms apart, which is about 5 seconds before the
			// assert fails.
			for (int tries = 0; tries < 100 && !serverOutput.Contains(line); tries++) {
				Thread.Sleep(50);
			}
			Assert.Contains(line, serverOutput);
		}

		[Fact]
		public void thePageShowsTheFirstGameOfThePlayersPlatform() {
			foreach ((string platform, string name) in new[] { ("LinuxPlayer", "web"), ("Android", "android"), ("IPhonePlayer", "ios") }) {
				string view = otherGames(platform).show();
				Assert.Contains("Tile Tower", view);
				Assert.Contains("tile-tower.png", view);
				// The platform is sent in the request as web, android or ios, and the first
				// returned game is the one shown.
				waitForServer("GET /api/game_ads?game_key=sum_gems&platform=" + name);
			}
		}

		[Fact]
		public void buttonsAndSwipesMoveThroughTheGames() {
			HostSession host = otherGames();
			foreach ((string command, string title, string image) in new[] { ("click Next", "Word Drop", "word-drop.png"),
					("swipe left", "Star Hop", "star-hop.png"), ("swipe right", "Word Drop", "word-drop.png"), ("click Previous", "Tile Tower", "tile-tower.png") }) {
				host.run(command, "wait 0.1");
				string view = host.show();
				Assert.Contains(title, view);
				Assert.Contains(image, view);
			}
			// A long swipe left goes on; a flick up, drifting a little right, goes nowhere.
			foreach (((float x, float y)[] path, string title) in new[] { (new[] { (600f, 500f), (150f, 500f), (100f, 500f) }, "Word Drop"),
					(new[] { (384f, 300f), (384f, 450f), (386f, 600f) }, "Word Drop") }) {
				touch(path);
				host.run("wait 0.1");
				Assert.Contains(title, host.show());
			}
		}

		/// <summary>
		/// A one-finger touch along the points, one frame each, as the host's swipe makes it.
		/// </summary>
		static void touch((float x, float y)[] path) {
			for (int index = 0; index < path.Length; index++) {
				// The first point begins the touch, the last ends it, and every point between is a
				// move.
				TouchPhase phase = index == 0 ? TouchPhase.Began : index == path.Length - 1 ? TouchPhase.Ended : TouchPhase.Moved;
				Input.touches = new Touch[] { new Touch { phase = phase, position = new Vector2(path[index].x, path[index].y) } };
				// Each point is replaced into Input.touches and gets its own frame, so the page
				// sees one touch per frame.
				Engine.frame();
			}
		}

		[Fact]
		public void theImageAndDownloadOpenTheGameAndCallItsCallback() {
			HostSession host = otherGames();
			Assert.Contains("OpenURL: https://games.example/play/tile-tower", host.run("click game image"));
			host.run("click Download", "click Next", "wait 0.1");
			Assert.Contains("OpenURL: https://games.example/play/word-drop", host.run("click Download"));
			// Tile Tower was opened twice (image, then Download) and Word Drop once, and the
			// counts match.
			waitForServer("callback tile-tower: 2");
			waitForServer("callback word-drop: 1");
		}

		[Fact]
		public void withoutTheServiceTheErrorIsLoggedAndThePageStaysEmpty() {
			// A fresh free port has nothing listening on it, so every request is refused.
			mapGamesTo(freePort());
			HostSession host = new HostSession();
			string output = host.run("click Other Games", "wait 0.1", "click Next", "wait 0.1");
			Assert.Contains("Connection refused", output);
			// The refusal appears only as a logged message, never as an exception trace.
			Assert.DoesNotContain("Exception", output);
			string view = host.show();
			Assert.Contains("no image", view);
			Assert.DoesNotContain("Tile Tower", view);
		}

		[Fact]
		public void mainMenuGoesBack() {
			HostSession host = otherGames();
			host.run("click Main Menu");
			Assert.Contains("Leaderboard", host.show());
		}

		[Fact]
		public void paginationStaysWithinItsContent() {
			HostSession host = otherGames();
			// Previous on the first game stays on it.
			host.run("click Previous", "wait 0.1");
			Assert.Contains("Tile Tower", host.show());
			// Three Nexts from Tile Tower stop at Star Hop, the last of the three games.
			host.run("click Next", "click Next", "click Next", "wait 0.1");
			Assert.Contains("Star Hop", host.show());
		}
	}
}
