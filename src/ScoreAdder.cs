/*
 * Forwards points to anything listening on addScore, such as Score.
 */
using UnityEngine;

public class ScoreAdder : MonoBehaviour {
	
	public delegate void scoreHandler(int points);
	public static event scoreHandler addScore;
	
	public void incrementScore(int points) {
		if(addScore != null)
			addScore(points);
	}
	
}
