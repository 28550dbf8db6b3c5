/*
 * Sets its text to "Leaderboard" followed by the current difficulty name in brackets.
 */
using UnityEngine;

public class LeaderboardTitleText : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{

		GUIText text = GetComponent<GUIText>();
		string difficulty = Difficulty.getDifficultyName();
		text.text = "Leaderboard (" + difficulty + ")";
	}
}
