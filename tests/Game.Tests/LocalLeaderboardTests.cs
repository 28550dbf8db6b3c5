/*
 * Checks that local scores are filed under their own difficulty, listed highest first, and read
 * back intact. Names lose their separator characters, and a fractional score must survive a
 * culture whose decimal separator is a comma. A second class checks that the string formatter
 * wraps words at a given line length. The leaderboard tests share the "engine" collection and
 * start from a fresh prefs file.
 */
using System.Globalization;
using System.IO;
using Xunit;

namespace Game.Tests {
	/// <summary>
	/// xUnit never runs tests in the same collection in parallel, so these tests do not overlap
	/// others in "engine".
	/// </summary>
	[Collection("engine")]
	public class LocalLeaderboardTests {
		public LocalLeaderboardTests() {
			HostSession.usePrefsFile();
		}

		[Fact]
		public void scoresAreFiledUnderTheirDifficultyHighestFirstWithoutSeparators() {
			LocalLeaderboard.save("Ann", 40, Difficulty.DIFFICULTY_EASY);
			LocalLeaderboard.save("B,o:b", 90, Difficulty.DIFFICULTY_EASY);
			LocalLeaderboard.save("Cy", 70, Difficulty.DIFFICULTY_HARD);

			LocalLeaderboardEntry[] easy = LocalLeaderboard.getEntries(Difficulty.DIFFICULTY_EASY);
			Assert.Equal(new[] { "Bob", "Ann" }, System.Array.ConvertAll(easy, entry => entry.getName()));
			Assert.Equal(new[] { 90f, 40f }, System.Array.ConvertAll(easy, entry => entry.getScore()));
			Assert.Single(LocalLeaderboard.getEntries(Difficulty.DIFFICULTY_HARD));
			// A difficulty with nothing saved gives null rather than an empty array.
			Assert.Null(LocalLeaderboard.getEntries(Difficulty.DIFFICULTY_EXPERT));

			// Where the decimal separator is a comma, a fractional score keeps its entry whole.
			CultureInfo culture = CultureInfo.CurrentCulture;
			// The invariant culture is cloned because its own NumberFormat is read-only and cannot
			// take the comma separator.
			CultureInfo.CurrentCulture = (CultureInfo) CultureInfo.InvariantCulture.Clone();
			CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator = ",";
			try {
				LocalLeaderboard.save("Dee", 12.5f, Difficulty.DIFFICULTY_NORMAL);
				LocalLeaderboard.save("Eve", 3, Difficulty.DIFFICULTY_NORMAL);
				LocalLeaderboardEntry[] normal = LocalLeaderboard.getEntries(Difficulty.DIFFICULTY_NORMAL);
				Assert.Equal(new[] { 12.5f, 3f }, System.Array.ConvertAll(normal, entry => entry.getScore()));
			} finally {
				// Restoring in finally keeps the comma culture from leaking into later tests when
				// an assert fails.
				CultureInfo.CurrentCulture = culture;
			}
		}
	}

	public class StringFormatterTests {
		[Fact]
		public void wordsWrapAtTheLineLength() {
			Assert.Equal("ab cd\nef", StringFormatter.formatString("ab cd ef", 6));
			// "three" is longer than the width of 4, but it stays whole on its own line instead of
			// being split.
			Assert.Equal("one\ntwo\nthree", StringFormatter.formatString("one two three", 4));
		}
	}
}
