/*
 * Toggles between play and paused with the pause popup; after game over, neither the state nor the
 * popup changes.
 */
using UnityEngine;

public class ActionPause : ButtonActionTogglePopupMenu {
	void Start () {
		menuIdentifier = "pause_menu";
	}
	
	public override void performAction () {
		if (GameState.isState("play")) {
			GameState.set("paused");
		} else if ( ! GameState.isState("game_over")) {
			GameState.set("play");
		}
		
		if (! GameState.isState("game_over")) {
			base.performAction();
		}
	}
}
