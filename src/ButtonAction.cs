/*
 * Base for button behaviours: setButton stores the owning button, and reverseAction does nothing
 * unless overridden.
 */
using UnityEngine;

public abstract class ButtonAction : MonoBehaviour {
	
	public Button button;
	
	public abstract void performAction();
	
	public void setButton(Button button) {
		this.button = button;
	}
	
	public virtual void reverseAction() {
	}
}
