/*
 * Each time the object is enabled, its text is set to "Your Score" followed by the current score.
 */
using UnityEngine;

public class GameOverScore : MonoBehaviour {

	void OnEnable()
	{
		GUIText text = GetComponent<GUIText>();
		if ( text != null )
		{
			text.text = "Your Score\n" + Score.score;
		}
	}
}
