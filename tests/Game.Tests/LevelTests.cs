/*
 * Plays the board through a HostSession that runs text commands and prints the screen as text.
 * Gems reads the GameBoard grid and maps world positions through the main camera onto a 48 by 32
 * character screen, so tests can press, drag and tap where each gem's number is printed. Each test
 * stores a difficulty, starts a session and shapes the board with set or kind. It then checks
 * sound lines in the command log, Score.score, prefs and board slots.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>
	/// Finds the board's gems and where they are drawn, for the game and tutorial tests.
	/// </summary>
	static class Gems {
		/// <summary>
		/// First throws if no object in Engine.objects carries a T.
		/// </summary>
		public static T find<T>() where T : class {
			return Engine.objects.Select(gameObject => gameObject.GetComponent<T>()).First(component => component != null);
		}

		public static GameObject[,] board { get { return find<GameBoard>().board; } }

		/// <summary>
		/// Throws for an empty cell, since that slot holds null.
		/// </summary>
		public static int id(int column, int row) {
			return board[column, row].GetComponent<BlockIdentifier>().identifier;
		}

		/// <summary>
		/// Makes a board gem the given kind, as if it had come that way.
		/// </summary>
		public static void set(int column, int row, int identifier) {
			kind(board[column, row], identifier);
		}

		/// <summary>
		/// Both the identifier and the sprite change, so the gem behaves and looks like that kind;
		/// the identifier indexes blockImages.
		/// </summary>
		public static void kind(GameObject gem, int identifier) {
			gem.GetComponent<BlockIdentifier>().identifier = identifier;
			gem.GetComponent<SpriteRenderer>().sprite = find<BlockCreator>().blockImages[identifier];
		}

		static (int column, int line) cell(Vector3 world) {
			Vector3 viewport = Camera.main.WorldToViewportPoint(world);
			return ((int) (viewport.x * 48f), (int) ((1f - viewport.y) * 32f));
		}

		/// <summary>
		/// Where show prints the number of the gem at the grid cell: on the nearest line at or above
		/// its centre that shows the number within a column of its centre.
		/// </summary>
		public static (int column, int line) printed(string[] screen, int column, int row) {
			// The number printed is 2 to the power of the identifier, so identifier 3 prints "8".
			string number = (1 << id(column, row)).ToString();
			(int x, int line) = cell(GridPositioner.convertGridToPosition(column, row));
			int at;
			// A match counts only if it starts within one column of where a number centred on x
			// would start; otherwise the search moves up a line. For example, "16" at x 20 must
			// start at 18 to 20.
			while ((at = screen[line].IndexOf(number, x - 1 - number.Length / 2)) < 0 || at > x + 1 - number.Length / 2) {
				line--;
			}
			return (at + number.Length / 2, line);
		}

		/// <summary>
		/// Drags between where the two gems are printed on the screen given, else on the screen now.
		/// </summary>
		public static string merge(HostSession host, int column, int row, int toColumn, int toRow, string[] screen = null) {
			// A screen taken earlier lets the drag aim at where the gems were printed before the
			// view changed.
			screen = screen ?? host.screen();
			return host.drag(printed(screen, column, row), printed(screen, toColumn, toRow));
		}

		public static GameObject[] falling() {
			return Engine.objects.Where(gameObject => gameObject.GetComponent<BlockDrop>() != null).ToArray();
		}

		/// <summary>
		/// Makes the falling gems alternate between the two lowest kinds, so no row they join clears.
		/// </summary>
		public static GameObject[] alternate() {
			GameObject[] line = falling();
			for (int index = 0; index < line.Length; index++) {
				kind(line[index], index % 2);
			}
			return line;
		}

		/// <summary>
		/// A red channel below 1 is taken as the warning tint.
		/// </summary>
		public static bool dark() {
			return find<Background>().GetComponent<SpriteRenderer>().color.r < 1f;
		}

		/// <summary>
		/// Taps a gem of a falling line as soon as one shows at the top of the screen.
		/// </summary>
		public static string tapFalling(HostSession host) {
			string log = string.Empty;
			// Makes at most 20 tries, 0.1 s apart, and stops once the game leaves play. A gem
			// counts as shown once its viewport y is below 1, inside the top edge.
			for (int tries = 0; tries < 20 && GameState.isState("play"); tries++) {
				GameObject gem = falling().FirstOrDefault(shown => Camera.main.WorldToViewportPoint(shown.transform.position).y < 1f);
				if (gem != null) {
					(int column, int line) = cell(gem.transform.position);
					return log + host.run("press " + column + " " + line, "release");
				}
				log += host.run("wait 0.1");
			}
			return log;
		}
	}

	public class LevelTests {
		public LevelTests() {
			HostSession.usePrefsFile();
		}

		static HostSession play(int difficulty) {
			PersistentStorage.saveData("difficulty", difficulty);
			HostSession host = new HostSession();
			host.run("click Play", "wait 0.1");
			return host;
		}

		/// <summary>
		/// On Expert's checkerboard: merges two gems of column 0 into a 4, so column 0 is a row lower.
		/// </summary>
		static void mergeInColumnZero(HostSession host) {
			Gems.set(0, 8, 1);
			Assert.Contains("sound: upgrade", Gems.merge(host, 0, 8, 0, 9));
		}

		/// <summary>
		/// Drops lines with "Next" and a tap until the game is over; returns what was printed.
		/// </summary>
		static string endGame(HostSession host) {
			string log = string.Empty;
			// The cap of 30 lines makes a game that never ends fail instead of hang.
			for (int line = 0; line < 30 && !GameState.isState("game_over"); line++) {
				log += host.run("click Next", "wait 0.1") + Gems.tapFalling(host);
			}
			return log + host.run("wait 1");
		}

		[Fact]
		public void theStartingRowsFollowTheDifficulty() {
			// Each pair is a difficulty and the number of rows filled from the bottom; difficulty
			// 3, for example, fills rows 5 to 9.
			foreach ((int difficulty, int lines) in new[] { (0, 1), (1, 1), (2, 3), (3, 5), (4, 3) }) {
				play(difficulty);
				for (int column = 0; column < 6; column++) {
					for (int row = 0; row < 10; row++) {
						// ReferenceEquals tests the slot itself, bypassing the overloaded == that
						// also treats destroyed objects as null.
						Assert.Equal(row >= 10 - lines, !ReferenceEquals(Gems.board[column, row], null));
						if (Gems.board[column, row] != null) {
							Assert.Contains(Gems.id(column, row), difficulty == 4 ? new[] { (column + row) % 2 } : new[] { 0, 1 });
						}
					}
				}
			}
		}

		[Fact]
		public void onlyEqualNeighboursBelowLevelTwelveMerge() {
			HostSession host = play(4);
			// (1, 8) is the same kind as (0, 9) but diagonal to it, and (1, 9) is adjacent but of
			// the other kind; both merges must be refused.
			Assert.Contains("cannot join", Gems.merge(host, 0, 9, 1, 8));
			Assert.Contains("cannot join", Gems.merge(host, 0, 9, 1, 9));
			Gems.set(0, 8, 11);
			Gems.set(0, 9, 11);
			Assert.Contains("sound: upgrade", Gems.merge(host, 0, 8, 0, 9));
			// Two 11s become a 12 at the target, the source is expected to come back as kind 1,
			// and 4096 is 2 to the 12.
			Assert.Equal((12, 1), (Gems.id(0, 9), Gems.id(0, 8)));
			Assert.Equal(4096, Score.score);
			Assert.Equal(12, PlayerPrefs.GetInt("best_gem_made", 0));

			Gems.set(1, 9, 12);
			Assert.DoesNotContain("sound", Gems.merge(host, 0, 9, 1, 9) + Gems.merge(host, 1, 9, 0, 9));
			Assert.Equal(12, Gems.id(1, 9));
		}

		[Fact]
		public void aFullRowOfOneGemClearsGemByGemWhileNoGemCanBePickedMovedOrDropped() {
			HostSession host = play(4);
			// Rows 7 to 9 read 0, 1, 1, 1, 1, 1, so merging column 0's two 0s turns row 9 into a
			// row of 1s.
			for (int row = 7; row < 10; row++) {
				for (int column = 0; column < 6; column++) {
					Gems.set(column, row, column == 0 ? 0 : 1);
				}
			}
			host.run("click Next", "wait 0.5");
			GameObject[] line = Gems.alternate();
			Gems.merge(host, 0, 8, 0, 9);
			Assert.Equal(4, Score.score);
			// These two 1s would normally merge; while the row clears, both the merge and a drop
			// of the falling line must be refused.
			Assert.DoesNotContain("upgrade", Gems.merge(host, 1, 8, 2, 8));
			Assert.DoesNotContain("drop", Gems.tapFalling(host));
			host.run("wait 1");
			Assert.Equal(14, Score.score);
			Assert.Equal(new[] { 0, 1, 1, 1, 1, 1 }, Enumerable.Range(0, 6).Select(column => Gems.id(column, 9)));
			Assert.Null(Gems.board[0, 8]);
			Assert.All(Enumerable.Range(0, 6), column => Assert.Null(Gems.board[column, 7]));

			// The line's gem in column 0 lands last and fills row 8 with 2s, while a gem is held.
			Gems.kind(line.OrderBy(gem => gem.transform.position.x).First(), 1);
			string[] screen = host.screen();
			(int column, int line) held = Gems.printed(screen, 2, 9), onto = Gems.printed(screen, 1, 9);
			host.run("press " + held.column + " " + held.line);
			// Waits up to 10 s for the score to leave 14, which happens when the row the landing
			// line fills starts to clear while the gem is still held.
			for (int wait = 0; wait < 100 && Score.score == 14; wait++) {
				host.run("wait 0.1");
			}
			Assert.DoesNotContain("upgrade", host.run("move " + onto.column + " " + onto.line, "release", "wait 1"));
			Assert.Equal(26, Score.score);
			Assert.Equal(new[] { 0, 1, 1, 1, 1, 1 }, Enumerable.Range(0, 6).Select(column => Gems.id(column, 9)));
			Assert.Null(Gems.board[0, 8]);
			Assert.Contains("upgrade", Gems.merge(host, 2, 9, 1, 9));
		}

		[Fact]
		public void linesFallOnTheCountdownOrAtOnceAndTheBackgroundWarnsNearTheTop() {
			HostSession host = play(4);
			mergeInColumnZero(host);
			host.run("wait 3.3");
			Assert.Empty(Gems.falling());
			float? last = null;
			// Samples every 0.1 s, at most 80 times, until a line has appeared and landed. Calling
			// alternate keeps the landing line from completing a row.
			for (int sample = 0; sample < 80 && (last == null || Gems.falling().Length > 0); sample++) {
				host.run("wait 0.1");
				GameObject[] line = Gems.alternate();
				if (line.Length > 0) {
					// The line falls in steps, so between samples its y drops by 0 or by 0.8.
					Assert.Contains(Math.Round((last ?? line[0].transform.position.y) - line[0].transform.position.y, 2), new[] { 0d, .8d });
					last = line[0].transform.position.y;
				}
			}
			// The line lands on row 6, except in column 0, which is one row lower after the merge.
			Assert.All(Enumerable.Range(1, 5), column => Assert.NotNull(Gems.board[column, 6]));
			Assert.NotNull(Gems.board[0, 7]);

			(int column, int line) countdown = host.locate("countdown");
			// Both Next and a press on the countdown text must let a tap drop the new line at
			// once.
			foreach (string command in new[] { "click Next", "press " + countdown.column + " " + countdown.line }) {
				host.run(command, "release", "wait 0.12");
				Gems.alternate();
				Assert.Contains("sound: drop", Gems.tapFalling(host));
				Assert.Empty(Gems.falling());
			}
			// No gem may reach row 2 before the background darkens, and one must be there once it
			// has.
			while (!Gems.dark()) {
				Assert.DoesNotContain(Enumerable.Range(0, 6), column => Gems.board[column, 2] != null);
				host.run("click Next", "wait 0.12");
				Gems.alternate();
				Assert.Contains("sound: drop", Gems.tapFalling(host));
			}
			Assert.Contains(Enumerable.Range(0, 6), column => Gems.board[column, 2] != null);
			for (int column = 0; column < 6; column++) {
				Gems.set(column, 9, column == 0 ? 0 : 1);
			}
			Gems.set(0, 8, 0);
			Gems.merge(host, 0, 8, 0, 9);
			host.run("wait 1");
			Gems.set(1, 9, 0);
			Gems.set(2, 9, 0);
			Gems.merge(host, 1, 9, 2, 9);
			Assert.False(Gems.dark());
		}

		[Fact]
		public void aColumnReachingTheTopEndsTheGameAndShowsTheScore() {
			HostSession host = play(4);
			mergeInColumnZero(host);
			bool? won = null;
			GameOverTrigger.gameOverHandler record = win => won = win;
			// Removed in finally, so a failed assertion leaves no handler on the static event for
			// later tests.
			GameOverTrigger.gameOver += record;
			try {
				Assert.Contains("sound: game over", endGame(host));
			} finally {
				GameOverTrigger.gameOver -= record;
			}
			Assert.False(won);
			Assert.Equal(Score.score.ToString(), host.screen()[host.locate("Your Score").line + 1].Trim());
			// The unchanged gem count and the 5 s of silence show that the board stays still after
			// game over.
			int gems = Engine.objects.Count(gameObject => gameObject.GetComponent<BlockIdentifier>() != null);
			Assert.DoesNotContain("sound", host.run("wait 5"));
			Assert.Equal(gems, Engine.objects.Count(gameObject => gameObject.GetComponent<BlockIdentifier>() != null));
		}

		[Fact]
		public void pauseStopsPlayUntilResumedAndDoesNothingAfterGameOver() {
			HostSession host = play(4);
			host.run("click Next", "wait 0.7");
			float y = Gems.falling()[0].transform.position.y;
			Gems.set(0, 8, 1);
			// Captured before pausing, so the drag made during the pause aims at where the gems
			// were printed before the menu appeared.
			string[] unpaused = host.screen();
			host.run("click Pause", "wait 2");
			Assert.Contains("Resume", host.show());
			Assert.Equal(y, Gems.falling()[0].transform.position.y);
			Assert.DoesNotContain("sound", Gems.merge(host, 0, 8, 0, 9, unpaused));
			host.run("click Resume", "wait 1");
			Assert.DoesNotContain("Resume", host.show());
			Assert.True(Gems.falling()[0].transform.position.y < y);
			Assert.Contains("upgrade", Gems.merge(host, 0, 8, 0, 9));

			endGame(host);
			host.run("click Pause");
			Assert.DoesNotContain("Resume", host.show());
		}

		[Fact]
		public void savingTheScoreFilesTheNameUnderTheDifficultyAndKeepsItForNextTime() {
			HostSession host = play(4);
			mergeInColumnZero(host);
			endGame(host);
			Assert.Contains("[Your Name]", host.show());
			GameObject save = Gems.find<ActionSaveToLeaderboard>().gameObject;
			Assert.Null(save.GetComponent<OscillateGUITexture>());
			// The typed "Ann,a:B" must be stored as "AnnaB", without the comma and colon, followed
			// by a colon, the score and a trailing comma. Typing a name must also add
			// OscillateGUITexture to the Save button.
			host.run("type Ann,a:B", "wait 0.1");
			Assert.NotNull(save.GetComponent<OscillateGUITexture>());
			string entry = "AnnaB:" + Score.score + ",";
			host.run("click Save", "wait 0.1");
			Assert.Equal(entry, PlayerPrefs.GetString("local_leaderboard_Expert", string.Empty));
			Assert.Contains("Leaderboard (Expert)", host.show());

			host.run("click Main Menu", "click Play", "wait 0.1");
			endGame(host);
			// The next game's name field must show the name exactly as it was typed.
			Assert.Contains("[Ann,a:B]", host.show());
		}

		[Fact]
		public void playAgainStartsAtZeroAndMainMenuReturnsWithTheMusicGoingOn() {
			HostSession host = play(4);
			// Kept so the end of the test can check that it is still the same instance and, since
			// == treats destroyed objects as null, still alive.
			Music music = Music.Instance;
			mergeInColumnZero(host);
			endGame(host);
			string log = host.run("click Play Again", "wait 0.1");
			Assert.Equal(0, Score.score);
			Assert.Equal("Score\n0", Gems.find<Score>().GetComponent<GUIText>().text);

			log += host.run("click Pause", "click Main Menu", "wait 0.1");
			Assert.Contains("Tutorial", host.show());
			log += host.run("click Play", "wait 0.1");
			endGame(host);
			log += host.run("click Main Menu", "wait 0.1");
			Assert.Contains("Tutorial", host.show());
			Assert.True(music != null && music == Music.Instance);
			Assert.DoesNotContain("music", log);
		}

		[Fact]
		public void nextLineIsRefusedWhileTheNewestLineIsAboveTheBoard() {
			// The first Next puts six gems above the top edge. A second Next within 0.2 s adds
			// none, and after a wait of one second another six come.
			HostSession host = play(4);
			host.run("click Next", "wait 0.1");
			Assert.Equal(6, Gems.falling().Length);
			Assert.All(Gems.falling(), gem => Assert.True(Camera.main.WorldToViewportPoint(gem.transform.position).y > 1f));
			host.run("click Next", "wait 0.2");
			Assert.Equal(6, Gems.falling().Length);
			host.run("wait 1", "click Next", "wait 0.2");
			Assert.Equal(12, Gems.falling().Length);
		}
	}
}
