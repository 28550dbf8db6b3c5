using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
	/// <summary>
	/// Runs the host in this process, as its start does, and collects what it prints.
	/// </summary>
	public class HostSession {
		readonly StringWriter output = new StringWriter();
		public readonly Player player;

		public HostSession(params string[] args) {
			player = new Player(args, output);
		}

		/// <summary>
		/// Points the preferences at a new empty file, as a first run on a new machine.
		/// </summary>
		public static string usePrefsFile() {
			string path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json");
			Environment.SetEnvironmentVariable("PREFS_FILE", path);
			Engine.reset();
			return path;
		}

		/// <summary>
		/// Carries out the commands and returns what they printed.
		/// </summary>
		public string run(params string[] commands) {
			int start = output.GetStringBuilder().Length;
			foreach (string command in commands) {
				player.execute(command);
			}
			return output.ToString().Substring(start);
		}

		public string show() {
			return run("show");
		}

		public string everything { get { return output.ToString(); } }
	}
}
