/*
 * Keeps one global string state that starts at "loading". set accepts any string, not only these
 * constants, and isState compares by value.
 */
using UnityEngine;

public static class GameState {
	
	public const string LOADING_STATE = "loading";
	public const string PLAY_STATE = "play";
	public const string PAUSED_STATE = "paused";
	public const string GAME_OVER_STATE = "game_over";
	
	public const string TUTORIAL_MODE_LOAD = "tutorial_load";
	
	static string state = LOADING_STATE;
	
	public static string get() {
		return state;
	}
	
	public static void set(string newState) {
		state = newState;
	}
	
	public static bool isState(string checkState) {
		return state == checkState;
	}
}
