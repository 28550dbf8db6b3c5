/*
 * Scales the object's x position by the screen width relative to 768 pixels, so a 1536-pixel-wide
 * screen doubles x.
 */
using UnityEngine;

public class HorizontalOffset : MonoBehaviour {

	float targetWidth = 768.0f;
	void Start () 
	{

		float currentRatio = Screen.width / targetWidth;
		Vector3 currentPosition = gameObject.transform.position;
		currentPosition.x = currentPosition.x * currentRatio;
		gameObject.transform.position = currentPosition;
	}
}
