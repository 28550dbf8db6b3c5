/*
 * Saves the typed name and score to the local leaderboard. On Android or iPhone it also saves the
 * score to an external game-service leaderboard chosen by difficulty. It then loads the
 * leaderboard scene. The first real change to the name text adds an oscillating GUI texture
 * component to this button.
 */
using UnityEngine;

public class ActionSaveToLeaderboard : ButtonActionGetTextInput {
	private int currentDifficulty;
	
	private bool isOscillating;

	void OnEnable () {
		TextBoxInput.textInputChanged += textInputChanged;
	}
	
	void OnDisable () {
		TextBoxInput.textInputChanged -= textInputChanged;
	}
	
	void Start () {
		isOscillating = false;
		// Captured once at start and used for both the local and the external save.
		currentDifficulty = Difficulty.getCurrentDifficulty();
		inputName = "leaderboard_name";
	}
	
	public override void performAction () {
		base.performAction();
		
		LocalLeaderboard.save(inputValue, Score.score, currentDifficulty);
		saveToExternalLeaderboard(Score.score);
		SceneLoader.load("leaderboard");
	}
	
	private void saveToExternalLeaderboard (int score) {
		// Stays empty on other platforms or for an unmatched difficulty, and then nothing is sent
		// externally.
		string leaderboardId = string.Empty;
		
		if (Application.platform == RuntimePlatform.Android) {
			switch (currentDifficulty) {
				case Difficulty.DIFFICULTY_BEGINNER :
					leaderboardId = "LEADERBOARD_ID_BEGINNER";
					break;
				case Difficulty.DIFFICULTY_EASY :
					leaderboardId = "LEADERBOARD_ID_EASY";
					break;
				case Difficulty.DIFFICULTY_NORMAL :
					leaderboardId = "LEADERBOARD_ID_NORMAL";
					break;
				case Difficulty.DIFFICULTY_HARD :
					leaderboardId = "LEADERBOARD_ID_HARD";
					break;
				case Difficulty.DIFFICULTY_EXPERT :
					leaderboardId = "LEADERBOARD_ID_EXPERT";
					break;
			}
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			switch (currentDifficulty) {
				case Difficulty.DIFFICULTY_BEGINNER :
					leaderboardId = "beginner_score";
					break;
				case Difficulty.DIFFICULTY_EASY :
					leaderboardId = "easy_score";
					break;
				case Difficulty.DIFFICULTY_NORMAL :
					leaderboardId = "normal_score";
					break;
				case Difficulty.DIFFICULTY_HARD :
					leaderboardId = "hard_score";
					break;
				case Difficulty.DIFFICULTY_EXPERT :
					leaderboardId = "expert_score";
					break;
			}
		}
			
		if (leaderboardId != string.Empty) {
			ExternalGameService.saveToLeaderboard(leaderboardId, score);
		}
	}
	
	private void textInputChanged (string inputName, string stringBefore, string stringAfter) {
		// Only real edits to the leaderboard name box count; events whose text is unchanged are
		// ignored.
		if (inputName == "leaderboard_name" && stringBefore != stringAfter) {
			// The flag stops a second oscillation component from being added on later edits.
			if ( ! isOscillating) {
				gameObject.AddComponent<OscillateGUITexture>();
			}
			isOscillating = true;
		}
	}
}
