/*
 * Drives the leaderboard through a HostSession. Each test stores a difficulty and scores first,
 * then a fresh session clicks through to Leaderboard. The test then reads the printed screen and
 * the transforms of the PageControl pages. xUnit builds a new instance for every test, so
 * usePrefsFile runs before each one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class LeaderboardTests {
		public LeaderboardTests() {
			HostSession.usePrefsFile();
		}

		/// <summary>
		/// The difficulty is saved before the session exists, so the leaderboard opens on that
		/// difficulty's page.
		/// </summary>
		static HostSession leaderboard(int difficulty) {
			PersistentStorage.saveData("difficulty", difficulty);
			HostSession host = new HostSession();
			host.run("click Leaderboard");
			return host;
		}

		/// <summary>
		/// First throws, failing the test, when no PageControl has that pageIndex.
		/// </summary>
		static GameObject page(int index) {
			return Engine.objects.Select(gameObject => gameObject.GetComponent<PageControl>()).First(control => control != null && control.pageIndex == index).gameObject;
		}

		[Fact]
		public void theTitleNamesTheDifficultyChosenInTheMenu() {
			HostSession host = new HostSession();
			host.run("click Difficulty", "click Difficulty", "click Leaderboard");
			Assert.Contains("Leaderboard (Normal)", host.show());
		}

		[Fact]
		public void thePageOfTheCurrentDifficultyListsItsScoresHighestFirst() {
			LocalLeaderboard.save("Ann", 40, Difficulty.DIFFICULTY_EASY);
			LocalLeaderboard.save("Bob", 90, Difficulty.DIFFICULTY_EASY);
			LocalLeaderboard.save("Cy", 70, Difficulty.DIFFICULTY_NORMAL);
			string[] lines = leaderboard(Difficulty.DIFFICULTY_EASY).screen();
			// Cutting each line to 40 columns is expected to leave out the neighbouring Normal
			// page: Cy's 70 holds a 0 and would pass the filter if it fell within those columns.
			Assert.Equal(new[] { "Easy Scores", "Bob                90", "Ann                40" },
				lines.Select(line => line.Substring(0, 40).Trim()).Where(line => line.Contains("Scores") || line.Contains("0")).ToArray());
			Assert.Equal(new[] { "Beginner Scores" }, page(0).transform.Cast<Transform>().Select(child => child.GetComponent<GUIText>().text).ToArray());
		}

		[Fact]
		public void dragsMoveOnePageUpAndDownAndAllPagesSidewaysSettlingOnTheNearest() {
			// Scores 10 to 200 make twenty rows, and P8's 80 ranks thirteenth, below the first
			// view.
			for (int entry = 1; entry <= 20; entry++) {
				LocalLeaderboard.save("P" + entry, entry * 10, Difficulty.DIFFICULTY_EASY);
			}
			LocalLeaderboard.save("Dee", 55, Difficulty.DIFFICULTY_NORMAL);
			HostSession host = leaderboard(Difficulty.DIFFICULTY_EASY);
			Assert.Equal(1.05f, page(1).transform.localScale.y, 3);
			Assert.Equal(.8f, page(2).transform.localScale.y, 3);

			Assert.DoesNotContain("P8 ", host.show());
			host.drag((24, 20), (24, 4));
			Assert.Contains("P8 ", host.show());
			Assert.Equal(.5f, page(2).transform.position.y, 3);

			host.drag((24, 10), (2, 10));
			string view = host.show();
			Assert.Contains("Normal Scores", view);
			Assert.Contains("Dee", view);
			Assert.DoesNotContain("P8 ", view);
			Assert.Equal(.5f, page(2).transform.position.x, 3);
			host.drag((24, 10), (15, 10));
			Assert.Equal(.5f, page(2).transform.position.x, 3);
			for (int drag = 0; drag < 3; drag++) {
				host.drag((24, 10), (46, 10));
			}
			Assert.Equal(.5f, page(0).transform.position.x, 3);
		}

		[Fact]
		public void mainMenuGoesBack() {
			HostSession host = leaderboard(Difficulty.DIFFICULTY_EASY);
			host.run("click Main Menu");
			Assert.Contains("Other Games", host.show());
		}

		[Fact]
		public void thePageIndexIsKeptWithinThePages() {
			// Out-of-range difficulties are expected to land on the last page (Expert) and the
			// first (Beginner).
			Assert.Contains("Expert Scores", leaderboard(9).show());
			Assert.Contains("Beginner Scores", leaderboard(-1).show());
		}
	}
}
