/*
 * Returns the last subscriber's answer, or 0 when no one is subscribed.
 */
using UnityEngine;

public class ScoreGetter : MonoBehaviour {
	
	public delegate int scoreHandler();
	public static event scoreHandler getCurrentScore;
	
	public int getScore() {
		if(getCurrentScore != null)
			return getCurrentScore();
		return 0;
	}
}
