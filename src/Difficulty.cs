/*
 * Holds difficulty constants 0 to 4 and the current level, and saves the level under the key
 * "difficulty". Reading the current level through getCurrentDifficulty always reloads it from
 * storage first.
 */
using UnityEngine;

public static class Difficulty {
	
	public const int DIFFICULTY_BEGINNER = 0;
	public const int DIFFICULTY_EASY = 1;
	public const int DIFFICULTY_NORMAL = 2;
	public const int DIFFICULTY_HARD = 3;
	public const int DIFFICULTY_EXPERT = 4;
	
	/// <summary>
	/// Starts at EASY, but getCurrentDifficulty overwrites it with the stored value, which is
	/// BEGINNER when nothing has been saved.
	/// </summary>
	public static int currentDifficultyLevel = DIFFICULTY_EASY;
	
	/// <summary>
	/// There is no range check, so any int is stored and later named as an empty string.
	/// </summary>
	public static void setDifficultyLevel(int difficulty) {
		currentDifficultyLevel = difficulty;
		PersistentStorage.saveData("difficulty", difficulty);
	}
	
	public static void loadDifficulty() {
		int difficulty = PersistentStorage.loadData("difficulty", DIFFICULTY_BEGINNER);
		currentDifficultyLevel = difficulty;
	}
	
	public static int[] getDifficulties() {
		return new int[]{DIFFICULTY_BEGINNER, DIFFICULTY_EASY, DIFFICULTY_NORMAL,
					  DIFFICULTY_HARD, DIFFICULTY_EXPERT};
	}
	
	public static int getCurrentDifficulty() {
		loadDifficulty();
		return currentDifficultyLevel;
	}
	
	public static string getDifficultyName() {
		int difficulty = getCurrentDifficulty();
		return getDifficultyName(difficulty);
	}
	
	/// <summary>
	/// Values outside 0 to 4 fall to the default case and return an empty string.
	/// </summary>
	public static string getDifficultyName(int difficulty) {
		switch(difficulty) {
			case DIFFICULTY_BEGINNER:
				return "Beginner";
			case DIFFICULTY_EASY:
				return "Easy";
			case DIFFICULTY_NORMAL:
				return "Normal";
			case DIFFICULTY_HARD:
				return "Hard";
			case DIFFICULTY_EXPERT:
				return "Expert";
			default:
				return string.Empty;
		}
	}	
	
}
