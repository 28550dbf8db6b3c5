/*
 * Child label of a Button that forwards its own mouse presses and releases to that button, and
 * ensures it has a GUIResize.
 */
using UnityEngine;

public class ButtonLabel : GUIElement {
	
	Button button;
	
	public void setParent(Button button) {
		this.button = button;
		
		GUIResize guiResize = GetComponent<GUIResize>();
		if(guiResize == null) {
			gameObject.AddComponent("GUIResize");
		}
	}
	
	public void OnMouseDown() {
		// Relies on setParent having stored the button, which Button.Start does.
		button.triggerMouseDownAction();
	}
	
	public void OnMouseUp() {
		button.triggerMouseUpAction();
	}
}
