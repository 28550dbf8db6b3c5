/*
 * Keeps the running score, shows it as "Score" above the number on an attached GUIText, and
 * answers ScoreAdder and ScoreGetter events. The static score mirrors the last value for other
 * code.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	
	/// <summary>
	/// Zeroed in Awake and copied after every change, so it holds whichever instance changed most
	/// recently.
	/// </summary>
	public static int score;
	
	int points;
	
	GUIText label;
	
	void OnEnable() {
		ScoreAdder.addScore += addScore;
		ScoreGetter.getCurrentScore += getScore;
	}
	
	void OnDisable() {
		ScoreAdder.addScore -= addScore;
		ScoreGetter.getCurrentScore -= getScore;
	}
	
	void Awake() {
		points = 0;
		label = GetComponent<GUIText>();
		if(label != null) {
			label.text = "Score\n" + points;
		}
		
		score = 0;
	}
	
	public void addScore(int points) {
		this.points += points;
		
		if(label != null) {
			label.text = "Score\n" + this.points;
		}
		
		score = this.points;
	}
	
	public int getScore() {
		return points;
	}
	
	public void setScore(int newScore) {
		points = newScore;
		score = newScore;
		
		if(label != null) {
			label.text = "Score\n" + points;
		}
	}
	
}
