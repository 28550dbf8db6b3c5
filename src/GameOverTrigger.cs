/*
 * Sets the game-over state, tells subscribers whether the player won, then toggles its popup menu
 * through performAction.
 */
using UnityEngine;

public class GameOverTrigger : ButtonActionTogglePopupMenu {
	
	public delegate void gameOverHandler(bool win);
	public static event gameOverHandler gameOver;
	
	public void notifyGameOver(bool win) {
		GameState.set(GameState.GAME_OVER_STATE);
		
		if(gameOver != null)
			gameOver(win);
		
		performAction();
	}
}
