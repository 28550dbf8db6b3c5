/*
 * Maps the current difficulty to gameplay numbers: starting lines, maximum spawn interval, line
 * move interval and line increment interval. Each lookup falls back for unlisted levels, which
 * includes beginner, and harder levels mostly get shorter intervals.
 */
using UnityEngine;

public static class DifficultySettings {
	
	public static int getNumberOfStartingLines() {
		int currentDifficulty = Difficulty.getCurrentDifficulty();
		switch(currentDifficulty) {
			case Difficulty.DIFFICULTY_EASY :
				return 1;
			case Difficulty.DIFFICULTY_NORMAL :
				return 3;
			case Difficulty.DIFFICULTY_HARD :
				return 5;
			case Difficulty.DIFFICULTY_EXPERT :
				return 3;
		}
		
		// Beginner, like any unlisted value, starts with one line, the same as easy.
		return 1;
	}
	
	public static int getSpawnLinesMaxInterval() {
		int currentDifficulty = Difficulty.getCurrentDifficulty();
		switch(currentDifficulty) {
			case Difficulty.DIFFICULTY_EASY :
				return 150;
			case Difficulty.DIFFICULTY_NORMAL :
				return 80;
			case Difficulty.DIFFICULTY_HARD :
				return 60;
			case Difficulty.DIFFICULTY_EXPERT :
				return 40;
		}
		
		// Beginner falls through to 70 here, lower than easy's 150.
		return 70;
	}
	
	public static int getLinesMoveInterval() {
		int currentDifficulty = Difficulty.getCurrentDifficulty();
		switch(currentDifficulty) {
			case Difficulty.DIFFICULTY_EASY :
				return 10;
			case Difficulty.DIFFICULTY_NORMAL :
				return 8;
			case Difficulty.DIFFICULTY_HARD :
				return 6;
			case Difficulty.DIFFICULTY_EXPERT :
				return 5;
		}
		
		return 10;
	}
	
	public static int getLineIncrementInterval() {
		int currentDifficulty = Difficulty.getCurrentDifficulty();
		
		switch(currentDifficulty) {
			case Difficulty.DIFFICULTY_EASY :
				return 100;
			case Difficulty.DIFFICULTY_NORMAL :
				return 20;
			case Difficulty.DIFFICULTY_HARD :
				return 5;
			case Difficulty.DIFFICULTY_EXPERT :
				return 2;
		}
		
		// Beginner gets 100 here, the same as easy.
		return 100;
	}
}
