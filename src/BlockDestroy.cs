/*
 * Shrinks a block in 15 steps, from scale 15/15 down to 1/15, with each step rescheduled 0.01
 * seconds later, then destroys the object on the step after.
 */
using UnityEngine;

public class BlockDestroy : MonoBehaviour {
	public const float duration = 0.15f;
	public const float numberOfSteps = 15f;
	
	private float currentStep;
	
	public void startDestroying() {
		currentStep = numberOfSteps;
		StartCoroutine("doDestroy", 0f);
	}
	
	public void doDestroy() {
		if (currentStep <= 0f) {
			Destroy(this.gameObject);
		} else {
			float scale = currentStep / numberOfSteps;
			this.gameObject.transform.localScale = new Vector3(scale, scale, 1f);
			
			currentStep = currentStep - 1f;
			Invoke("doDestroy", .01f);
		}
	}
}
