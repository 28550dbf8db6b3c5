/*
 * Base for reactions to the end of a game. It subscribes gameOverAction to
 * GameOverTrigger.gameOver while enabled.
 */
using UnityEngine;

public abstract class GameOver : MonoBehaviour {
	
	void OnEnable() {
		GameOverTrigger.gameOver += gameOverAction;
	}
	
	void OnDisable() {
		GameOverTrigger.gameOver -= gameOverAction;
	}
	
	public abstract void gameOverAction(bool win);
	
}
