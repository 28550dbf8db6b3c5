/*
 * Cycles the difficulty level one step per button press and keeps the button's label showing the
 * current level's name.
 */
using UnityEngine;

public class ActionChangeDifficulty : ButtonAction {
	void Start () {
		Difficulty.loadDifficulty();
		setLabel();
	}
	
	public override void performAction () {
		// Expert wraps round to beginner; every other level steps up by one.
		if (Difficulty.currentDifficultyLevel == Difficulty.DIFFICULTY_EXPERT) {
			Difficulty.setDifficultyLevel(Difficulty.DIFFICULTY_BEGINNER);
		} else {
			Difficulty.setDifficultyLevel(Difficulty.currentDifficultyLevel+1);
		}
		
		setLabel();
	}
	
	private void setLabel () {
		ButtonLabel label = button.getLabel();
		label.guiText.text = "Difficulty: "+Difficulty.getDifficultyName(Difficulty.currentDifficultyLevel);
	}
}
