using UnityEngine;

/// <summary>
/// A class representing our custom button.
/// </summary>
public class Button : GUIElement {
	
	private ButtonAction buttonActionScript;
	private ButtonAction buttonDownActionScript;
	
	public string action = string.Empty;
	public string downAction = string.Empty;
	
	// Use this for initialization
	void Start () {
		
		//Set the parent of the child text label
		ButtonLabel label = getLabel();
		if(label != null) {
			label.setParent(this);
		}
		
		//Set the action to perform when clicked
		if(action != string.Empty) {
			// The action component is added by class name, so the name must match a ButtonAction
			// subclass exactly or the cast gives null.
			buttonActionScript = gameObject.AddComponent(action) as ButtonAction;
			buttonActionScript.setButton(this);
		}
		
		//Set the action to perform when button is down
		if(downAction == string.Empty) {
			// Buttons without a down action get the press-with-sound behaviour by default.
			downAction = "ActionShowPressedWithSound";
		}
		buttonDownActionScript = gameObject.AddComponent(downAction) as ButtonAction;
		buttonDownActionScript.setButton(this);
		
		//Ensure this has the GUI resize script
		GUIResize guiResize = GetComponent<GUIResize>();
		if(guiResize == null) {
			// Every button is made to rescale with the screen.
			gameObject.AddComponent("GUIResize");
		}
	}
	
	public ButtonLabel getLabel() {
		// The label must be a child named exactly "ButtonLabel".
		Transform label = gameObject.transform.FindChild("ButtonLabel");
		if(label != null)
			return label.GetComponent<ButtonLabel>();
		return null;
	}
	
	public void OnMouseDown() {
		triggerMouseDownAction();
	}
	
	public void OnMouseUp() {
		triggerMouseUpAction();
	}
	
	public void triggerMouseDownAction() {
		if(buttonDownActionScript != null)
			buttonDownActionScript.performAction();
	}
	
	/// <summary>
	/// The press effect is undone before the click action runs.
	/// </summary>
	public void triggerMouseUpAction() {
		if(buttonDownActionScript != null)
			buttonDownActionScript.reverseAction();
		
		if(buttonActionScript != null)
			buttonActionScript.performAction();
	}
}
