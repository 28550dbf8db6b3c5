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

		/// <summary>
		/// The screen's lines between the view's borders.
		/// </summary>
		public string[] screen() {
			string[] lines = show().Split('\n');
			string[] inside = new string[32];
			for (int line = 0; line < inside.Length; line++) {
				inside[line] = lines[line + 1].TrimEnd('\r').Substring(1, 48);
			}
			return inside;
		}

		/// <summary>
		/// The column and line where the text is drawn (its middle), the nth time from the top.
		/// </summary>
		public (int column, int line) locate(string text, int nth = 0) {
			string[] lines = screen();
			for (int line = 0; line < lines.Length; line++) {
				for (int column = lines[line].IndexOf(text); column >= 0; column = lines[line].IndexOf(text, column + 1)) {
					if (nth-- == 0) {
						return (column + text.Length / 2, line);
					}
				}
			}
			throw new Xunit.Sdk.XunitException("\"" + text + "\" is not on screen:\n" + string.Join("\n", lines));
		}

		/// <summary>
		/// Drags from where one text is drawn to a column and line.
		/// </summary>
		public string drag((int column, int line) from, (int column, int line) to) {
			return run("press " + from.column + " " + from.line, "move " + to.column + " " + to.line, "release");
		}
	}
}
