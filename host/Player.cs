// The start: does what the editor's player does for the game. It registers the scene builders,
// loads the main menu, runs frames on the simulated clock and carries out typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host {
	public class Player {
		readonly TextWriter output;
		readonly TextView view = new TextView();
		/// <summary>
		/// This is the object that got OnMouseDown; release sends it OnMouseUp wherever the pointer
		/// is by then.
		/// </summary>
		GameObject pressed;
		/// <summary>
		/// This is the object last found under the pointer; move sends OnMouseEnter only when it
		/// changes.
		/// </summary>
		GameObject hovered;

		public Player(string[] args, TextWriter output) {
			this.output = output;
			Engine.log = output.WriteLine;
			Screen.width = 768;
			Screen.height = 1024;
			Screen.fullScreen = false;
			Application.platform = RuntimePlatform.LinuxPlayer;
			// The loop stops one short of the end, so a trailing --platform with no value is
			// ignored; a value Enum.Parse cannot read throws, and the player does not start.
			for (int index = 0; index + 1 < args.Length; index++) {
				if (args[index] == "--platform") {
					Application.platform = (RuntimePlatform) Enum.Parse(typeof(RuntimePlatform), args[index + 1]);
				}
			}
			// reset comes first so that the preferences are read and no objects are left before
			// the scenes are registered and the main menu is built.
			Engine.reset();
			Scenes.register();
			Engine.loadScene("mainmenu");
			// One frame runs before any command, so every script has had Update and OnGUI once
			// before the first show.
			Engine.frame();
		}

		public static void Main(string[] args) {
			Player player = new Player(args, Console.Out);
			string line;
			while ((line = Console.ReadLine()) != null && player.execute(line)) {
			}
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Carries out one command; false once the player quits (Main then saves the preferences).
		/// </summary>
		public bool execute(string command) {
			// The command splits into at most two parts, the command word and the rest, so "press
			// 10 5" gives "press" and "10 5".
			string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				return true;
			}
			string argument = words.Length > 1 ? words[1] : string.Empty;
			switch (words[0]) {
				case "show":
					// show returns before the frame at the end, so looking at the screen never
					// advances time.
					output.Write(view.render());
					return true;
				case "quit":
					return false;
				case "click":
					click(argument);
					break;
				case "press":
					// Bad coordinates fall through to default: the command is reported as unknown
					// and no frame runs.
					if (!pointer(argument)) {
						goto default;
					}
					Input.mouseHeld = true;
					pressed = view.hit(Input.mousePosition);
					hovered = pressed;
					sendMouse(pressed, "OnMouseDown");
					break;
				case "move":
					if (!pointer(argument)) {
						goto default;
					}
					GameObject under = view.hit(Input.mousePosition);
					if (under != hovered) {
						hovered = under;
						sendMouse(under, "OnMouseEnter");
					}
					break;
				case "release":
					release();
					break;
				case "swipe":
					// Any argument other than "left" swipes right.
					swipe(argument == "left" ? -1 : 1);
					break;
				case "type":
					GUI.typedText = argument;
					break;
				case "wait":
					if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
						goto default;
					}
					// The frame after the switch counts as the last one, so the loop runs one
					// fewer: wait 1 gives 1 / 0.02 = 50 frames, 49 here and one below; wait 0
					// still runs that one frame.
					int frames = (int) Math.Round(seconds / Engine.frameTime);
					for (int frame = 1; frame < frames; frame++) {
						Engine.frame();
					}
					break;
				case "fullscreen":
					Screen.fullScreen = !Screen.fullScreen;
					break;
				case "ad":
					if (argument == "open") {
						BannerAds.reportOpened();
					} else {
						BannerAds.reportClosed();
					}
					break;
				default:
					output.WriteLine("unknown command: " + command);
					return true;
			}
			Engine.frame();
			return true;
		}

		/// <summary>
		/// Puts the pointer at the column and line given; false when they are not two whole numbers.
		/// </summary>
		bool pointer(string argument) {
			string[] cell = argument.Split(' ');
			if (cell.Length < 2 || !int.TryParse(cell[0], out int column) || !int.TryParse(cell[1], out int line)) {
				return false;
			}
			Input.mousePosition = TextView.cellCentre(column, line);
			return true;
		}

		void release() {
			Input.mouseHeld = false;
			Input.mouseReleased = true;
			sendMouse(pressed, "OnMouseUp");
			pressed = null;
		}

		/// <summary>
		/// Presses and releases the object whose text or name starts with the text; a button's label
		/// counts as the button.
		/// </summary>
		void click(string text) {
			GameObject target = view.find(text);
			if (target == null) {
				output.WriteLine("nothing on screen starts with \"" + text + "\"");
				return;
			}
			// A button's label is its child, so the press goes to the button that owns the label.
			if (target.GetComponent<ButtonLabel>() != null && target.transform.parent != null) {
				target = target.transform.parent.gameObject;
			}
			Input.mousePosition = view.centre(target);
			Input.mouseHeld = true;
			pressed = target;
			sendMouse(target, "OnMouseDown");
			// The press lasts one frame before the release, and execute's own frame follows.
			Engine.frame();
			release();
		}

		void swipe(int direction) {
			// For a right swipe on 768 by 1024, the touches fall at x 384, 480 and 576 on y 512,
			// with a frame after Began and after Moved; Ended is left for execute's frame.
			Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Vector2 step = new Vector2(direction * Screen.width / 8f, 0f);
			TouchPhase[] phases = { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended };
			for (int index = 0; index < phases.Length; index++) {
				Input.touches = new Touch[] { new Touch { phase = phases[index], position = new Vector2(start.x + step.x * index, start.y) } };
				if (index < phases.Length - 1) {
					Engine.frame();
				}
			}
		}

		static void sendMouse(GameObject target, string message) {
			if (target == null) {
				return;
			}
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>()) {
				if (behaviour.enabled) {
					Engine.send(behaviour, message);
				}
			}
		}
	}
}
