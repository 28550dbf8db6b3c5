/*
 * Drives the main menu through HostSession, a session that runs text commands and renders the
 * screen as text. A first session checks the default items, the music volume and the camera
 * aspect. Later sessions read values saved by earlier ones, so one test covers both saving and
 * loading. Other tests cover the difficulty cycle, the volume sliders and toggles, rescaling on
 * full screen, factory-built buttons, per-platform font scaling and slider snapping. One test
 * starts the host as a separate dotnet process and checks the prefs file it writes on quit.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class MainMenuTests {
		public MainMenuTests() {
			HostSession.usePrefsFile();
		}

		[Fact]
		public void startShowsTheMenuAndPlaysMusicAndPressSoundsAtTheirVolumes() {
			HostSession first = new HostSession();
			string view = first.show();
			foreach (string item in new[] { "Play", "Tutorial", "Leaderboard", "Other Games", "Difficulty: Beginner", "Sound" }) {
				Assert.Contains(item, view);
			}
			// On a fresh prefs file there is no best gem, so the menu has no best-gem line.
			Assert.DoesNotContain("best gem", view);
			Assert.Contains("sound: play music at volume 1", first.everything);
			Assert.Equal(.8f, Camera.main.aspect, 3);
			Assert.NotNull(Gems.find<ButtonLabel>().GetComponent<GUIResize>());

			PersistentStorage.saveData("music", .5f);
			PersistentStorage.saveData("sound_effects", .25f);
			// Values written through PersistentStorage before the second session is built are what
			// its start-up reads back.
			PersistentStorage.saveData("best_gem_made", 3);
			HostSession second = new HostSession();
			Assert.Contains("sound: play music at volume 0.5", second.everything);
			// The best gem line appears only once a "best_gem_made" value is stored.
			Assert.Contains("best gem 8", second.show());
			// Button presses play at the sound-effects volume, 0.25 here, not at the music volume.
			Assert.Contains("sound: button press at volume 0.25", second.run("click Sound"));
		}

		[Fact]
		public void theStartReadsCommandsAndSavesThePreferencesOnQuit() {
			string prefs = HostSession.usePrefsFile();
			System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("dotnet", "Host.dll") {
				WorkingDirectory = System.AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true
			};
			// The child host reads its prefs location from PREFS_FILE, so it writes to the same
			// file this test reads afterwards.
			start.Environment["PREFS_FILE"] = prefs;
			using System.Diagnostics.Process host = System.Diagnostics.Process.Start(start);
			// One "click Difficulty" moves Beginner to Easy, and "quit" makes the host save its
			// preferences before it exits.
			host.StandardInput.Write("click Difficulty\nshow\nquit\n");
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			Assert.Contains("Difficulty: Easy", output);
			// After that one click the saved prefs JSON holds difficulty 1.
			Assert.Contains("\"difficulty\":1", System.IO.File.ReadAllText(prefs));
		}

		[Fact]
		public void difficultyCyclesAndIsKeptForTheNextRun() {
			HostSession host = new HostSession();
			// Starting from Beginner, the sixth click wraps back past Beginner to Easy.
			foreach (string name in new[] { "Easy", "Normal", "Hard", "Expert", "Beginner", "Easy" }) {
				host.run("click Difficulty");
				Assert.Contains("Difficulty: " + name, host.show());
			}
			// A new session shows Easy because the last choice was saved.
			Assert.Contains("Difficulty: Easy", new HostSession().show());
		}

		[Fact]
		public void slidersSetAndKeepTheVolumesAndTogglesSwitchThem() {
			HostSession host = new HostSession();
			host.run("click Sound");
			(int column, int line) music = host.locate("handle");
			// The music track runs from column 14 (volume 0) to column 33 (volume 1), so column 24
			// gives (24 - 14) / 19 ≈ 0.526.
			host.drag(music, (24, music.line));
			(int column, int line) sounds = host.locate("handle", 1);
			// Column 14 is the left end, so the sound-effects volume becomes 0.
			host.drag(sounds, (14, sounds.line));
			Assert.Equal(.526f, PlayerPrefs.GetFloat("music", 1f), 3);
			Assert.Equal(0f, PlayerPrefs.GetFloat("sound_effects", 1f));

			HostSession next = new HostSession();
			Assert.Contains("sound: play music at volume 0.526", next.everything);
			next.run("click Sound");
			// Handles in a new session are placed from the saved volumes, so they land back on the
			// dragged columns.
			Assert.Equal((24, music.line), next.locate("handle"));
			Assert.Equal((14, sounds.line), next.locate("handle", 1));
			// Sound effects are at 0, so even the Music button's press plays silently.
			Assert.Contains("sound: button press at volume 0", next.run("click Music"));

			Assert.Contains("sound: pause music at volume 0", next.everything);
			Assert.Contains("Music: Off", next.show());
			// Switching Music back on plays at volume 1, not at the dragged 0.526.
			Assert.Contains("sound: play music at volume 1", next.run("click Music"));
			Assert.Contains("Music: On", next.show());
			// With effects at 0, the first click on Sounds switches them On and the second
			// switches them Off.
			next.run("click Sounds");
			Assert.Contains("Sounds: On", next.show());
			Assert.Contains("sound: button press at volume 0.4", next.run("click Sounds"));
			Assert.Contains("Sounds: Off", next.show());
			next.run("click Close");
			// Close hides the sound panel, so its "Music volume" text is gone from the view.
			Assert.DoesNotContain("Music volume", next.show());
		}

		[Fact]
		public void fullScreenRescalesTheGuiAndNarrowsTheSliderTrack() {
			HostSession host = new HostSession();
			int resized = 0;
			// Counts resizeGUI events; the handler is removed in finally so the static event does
			// not keep it after the test.
			CameraCustomisation.resizeGUIHandler count = () => resized++;
			CameraCustomisation.resizeGUI += count;
			try {
				host.run("fullscreen", "click Sound");
				// Each full-screen toggle raises resizeGUI exactly once.
				Assert.Equal(1, resized);
				(int column, int line) music = host.locate("handle");
				host.drag(music, (28, music.line));
				// In full screen the track is narrower, so column 28 gives 0.969, near the right
				// end.
				Assert.Equal(.969f, PlayerPrefs.GetFloat("music", 0f), 3);

				host.run("click Close", "fullscreen", "click Sound");
				Assert.Equal(2, resized);
				host.drag(host.locate("handle"), (28, music.line));
				// After toggling back, the same column 28 gives only 0.734.
				Assert.Equal(.734f, PlayerPrefs.GetFloat("music", 0f), 3);
			} finally {
				CameraCustomisation.resizeGUI -= count;
			}
		}

		[Fact]
		public void aFactoryButtonCarriesItsActions() {
			HostSession host = new HostSession();
			// The label and the two action names are handed to the factory, and the button then
			// runs them when clicked.
			GameObject made = ButtonFactory.createButton(Gems.find<Menu>().menuItemPrefabs[0], "Scores", "ActionLoadLeaderboard", "ActionShowPressed");
			PositionHelper.setYPosition(made, .9f);
			host.run("click Scores");
			// The leaderboard opens for the current difficulty, which is Beginner on fresh prefs.
			Assert.Contains("Leaderboard (Beginner)", host.show());
		}

		[Fact]
		public void guiScalesByHeightOnADesktopAndByWidthOnAPhone() {
			foreach ((string platform, int fontSize) in new[] { ("LinuxPlayer", 32), ("Android", 64) }) {
				new HostSession("--platform", platform);
				GUIResize resize = Gems.find<ButtonLabel>().GetComponent<GUIResize>();
				Screen.width = 1536;
				// doResize runs twice, and the font size is checked after the second call.
				resize.doResize();
				resize.doResize();
				// With the width set to 1536, the desktop font stays at 32 and the Android font
				// becomes 64.
				Assert.Equal(fontSize, resize.GetComponent<GUIText>().fontSize);
			}
		}

		[Fact]
		public void theSliderSnapsToItsEnds() {
			HostSession host = new HostSession();
			host.run("click Sound");
			(int column, int line) music = host.locate("handle");
			host.drag(music, (14, music.line));
			Assert.Equal(0f, PlayerPrefs.GetFloat("music", 1f));
			// Column 33 is the right end of the track and snaps the volume to exactly 1.
			host.drag(host.locate("handle"), (33, music.line));
			Assert.Equal(1f, PlayerPrefs.GetFloat("music", 0f));
		}
	}
}
