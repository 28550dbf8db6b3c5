/*
 * Walks the nine tutorial steps on a fresh prefs file. Each step shows its text and is passed by
 * the merges it asks for. Hard is stored before the session starts, so the tutorial is seen to
 * switch to Beginner. The score stays 0 throughout. A wrong merge resets the step's board, and the
 * last step ends the game and returns to the main menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class TutorialTests {
		public TutorialTests() {
			HostSession.usePrefsFile();
		}

		static HostSession start() {
			PersistentStorage.saveData("difficulty", Difficulty.DIFFICULTY_HARD);
			HostSession host = new HostSession();
			host.run("click Tutorial", "wait 0.1");
			return host;
		}

		static int[] bottomRow() {
			// Reads row 9, the bottom row, across columns 0 to 5.
			return Enumerable.Range(0, 6).Select(column => Gems.id(column, 9)).ToArray();
		}

		/// <summary>
		/// The text each step starts with and its merges (column, row, onto column, row) that do what
		/// it asks.
		/// </summary>
		static readonly (string text, int[] merges)[] steps = {
			("Welcome to Sum Gems.", new[] { 2, 9, 3, 9 }),
			("Well done! Connecting", new[] { 0, 9, 1, 9 }),
			("Gems can be removed by", new[] { 3, 8, 3, 9 }),
			("Good job! Removing rows", new[] { 3, 8, 3, 9 }),
			("You can keep connecting", new[] { 0, 9, 1, 9, 0, 8, 1, 8, 1, 8, 1, 9 }),
			("Nice one! Sum Gems", new[] { 5, 9, 4, 9, 5, 8, 4, 8, 4, 8, 4, 9 }),
			("During the game, gems", new[] { 2, 9, 3, 9 }),
			("You can force gems", new[] { 0, 9, 1, 9 }),
			("Awesome! The game ends", new[] { 2, 3, 2, 2 })
		};

		/// <summary>
		/// Does what steps 0 to 8 ask, checking that each shows its text with the score at 0.
		/// </summary>
		static void walk(HostSession host) {
			foreach ((string text, int[] merges) in steps) {
				Assert.Contains(text, host.show());
				Assert.Equal(0, Score.score);
				// The "During the game" step passes after 11 seconds of waiting, before its merge.
				if (text.StartsWith("During")) {
					host.run("wait 11");
				} else if (text.StartsWith("You can force")) {
					Assert.Empty(Gems.falling());
					// The "force gems" step needs an empty falling line first; Next then drops
					// one, and 0.12 s later a falling gem is tapped.
					host.run("click Next", "wait 0.12");
					Gems.alternate();
					Assert.Contains("sound: drop", Gems.tapFalling(host));
					// Zeroing cells (0, 9) and (1, 9) sets up the merge that this step's list then
					// makes.
					Gems.set(0, 9, 0);
					Gems.set(1, 9, 0);
				}
				// Only the "Awesome" step shows the dark overlay before its merge, and every step
				// clears it afterwards.
				Assert.Equal(text.StartsWith("Awesome"), Gems.dark());
				for (int merge = 0; merge < merges.Length; merge += 4) {
					Assert.Contains("sound: upgrade", Gems.merge(host, merges[merge], merges[merge + 1], merges[merge + 2], merges[merge + 3]));
				}
				Assert.False(Gems.dark());
				// Each step moves on 2.5 seconds after its action.
				host.run("wait 2.5");
			}
			Assert.Contains("The game is over when", host.show());
		}

		[Fact]
		public void theTutorialStartsOnBeginnerWithItsFirstBoardAndNoFallingLine() {
			HostSession host = start();
			Assert.Equal(Difficulty.DIFFICULTY_BEGINNER, PlayerPrefs.GetInt("difficulty", -1));
			Assert.Contains("Welcome to Sum Gems.", host.show());
			// Bottom row 1, 1, 0, 0, 1, 1 holds all six gems on the board, with the two middle
			// cells empty.
			Assert.Equal(new[] { 1, 1, 0, 0, 1, 1 }, bottomRow());
			Assert.Equal(6, Gems.board.Cast<GameObject>().Count(gem => gem != null));
			host.run("wait 10");
			Assert.Empty(Gems.falling());
		}

		[Fact]
		public void eachStepGoesOnWhenItsActionIsDone() {
			walk(start());
		}

		[Fact]
		public void theLastStepEndsTheGameShowsTheLastTextAndOpensTheMainMenu() {
			HostSession host = start();
			walk(host);
			string log = string.Empty;
			// The loop drops a new line with Next whenever nothing is falling, else waits 0.1 s.
			// It stops at game over or after 200 rounds.
			for (int wait = 0; wait < 200 && !GameState.isState("game_over"); wait++) {
				log += host.run(Gems.falling().Length == 0 ? "click Next" : "wait 0.1");
			}
			Assert.Contains("sound: game over", log);
			// The closing text appears 1.5 s after game over, and the main menu follows 1 s later.
			Assert.Contains("Have fun playing Sum Gems!", host.run("wait 1.5", "show"));
			Assert.Contains("Difficulty: Beginner", host.run("wait 1", "show"));
		}

		[Fact]
		public void mainMenuLeavesTheTutorial() {
			HostSession host = start();
			Gems.merge(host, 2, 9, 3, 9);
			host.run("wait 1.5");
			Assert.Contains("Well done!", host.show());
			host.run("click Main Menu", "wait 0.1");
			Assert.Contains("Difficulty: Beginner", host.show());
		}

		[Fact]
		public void aWrongMergeSetsTheStepUpAgain() {
			HostSession host = start();
			// Merging 0, 9 onto 1, 9 still upgrades, but it is not what step one asks for (2, 9
			// onto 3, 9).
			Assert.Contains("sound: upgrade", Gems.merge(host, 0, 9, 1, 9));
			host.run("wait 1.5");
			Assert.Contains("Welcome to Sum Gems.", host.show());
			Assert.Equal(new[] { 1, 1, 0, 0, 1, 1 }, bottomRow());
			Assert.Equal(0, Score.score);
		}
	}
}
