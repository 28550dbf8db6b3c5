/*
 * Plays one swell when a block is upgraded. Scale rises from 1 to 1.2 and back, following the
 * absolute sine of a per-frame counter divided by 4, then snaps to the start scale once the sine
 * turns negative, at about counter 13.
 */
using UnityEngine;

public class BlockGrowForUpgrade : MonoBehaviour {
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
			float sine = Mathf.Sin(counter/4f);
			float x = 1f+Mathf.Abs(sine)/5f;
			float y = 1f+Mathf.Abs(sine)/5f;
			this.gameObject.transform.localScale = new Vector3(x, y, 1f);
			
			if (sine < 0f) {
				counter = 0f;
				setOscillation(false);
			}
			
			counter = counter + 1f;
		}
	}
	
	public void setOscillation (bool on) {
		isOscillating = on;
		if (! isOscillating) {
			this.gameObject.transform.localScale = originalScale;
		}
	}
}
