/*
 * Makes a selected block pulse each frame between 0.8 and 1.0 scale using the absolute sine of a
 * counter divided by 10, and restores the start scale when it is turned off.
 */
using UnityEngine;

public class BlockOscillateSize : MonoBehaviour {
	private Vector3 originalScale;
	private bool isOscillating;
	private float counter;
	
	void Start () {
		originalScale = transform.localScale;
		isOscillating = false;
		counter = 0f;
	}
	
	void Update () {
		if (isOscillating) {
			counter = counter + 1f;
			float x = 0.8f+Mathf.Abs(Mathf.Sin(counter/10f))/5f;
			float y = 0.8f+Mathf.Abs(Mathf.Sin(counter/10f))/5f;
			this.gameObject.transform.localScale = new Vector3(x, y, 1f);
		}
	}
	
	public void setOscillation (bool on) {
		isOscillating = on;
		if (! isOscillating) {
			this.gameObject.transform.localScale = originalScale;
		}
	}
}
