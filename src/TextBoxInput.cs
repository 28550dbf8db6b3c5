/*
 * Draws an immediate-mode text field at this object's screen position and reports each edit
 * through textInputChanged. On a matching setInputTextToCache request it saves the text under
 * "input_" plus inputName, and Start preloads that saved text.
 */
using UnityEngine;

public class TextBoxInput : MonoBehaviour {
	
	public delegate void stringInputHandler(string inputName, string stringBefore, string stringAfter);
	public static event stringInputHandler textInputChanged;
	
	public string inputName = "";
	public string inputString;
	
	public GUIStyle guiStyle;
	public float width;
	public float height;
	
	private GUITexture guiTexture;

	void OnEnable() {
		ButtonActionGetTextInput.setInputTextToCache += setTextInputToCache;
	}
	
	void OnDisable() {
		ButtonActionGetTextInput.setInputTextToCache -= setTextInputToCache;
	}

	void Start () {
		guiTexture = GetComponent<GUITexture>();
	
		inputString = string.Empty;
		if(inputName != string.Empty) {
			inputString = getCachedInputString(inputName);
			// A named box with nothing saved shows "Your Name", while an unnamed box starts empty.
			if(inputString == string.Empty)
				inputString = "Your Name";
		}
		
		// Scales the style's font by the width ratio on each Start, for example 16 on a 1536-wide
		// screen becomes 32.
		guiStyle.fontSize = GUIResize.fontSize(guiStyle.fontSize);
	}
	
	void OnGUI () {
		// Converts position fractions to pixels counted from the right and top and centres the
		// box: x 0.25 on width 800 with box width 200 gives 800−200−100 = 500.
		float xPos = Device.getResolutionWidth()-(gameObject.transform.position.x*Device.getResolutionWidth())-(width/2);
		float yPos = Device.getResolutionHeight()-(gameObject.transform.position.y*Device.getResolutionHeight())-(height/2);
		
		Rect inputBox = new Rect(xPos, yPos, width, height);
		
		string oldString = inputString;
		inputString = GUI.TextField(inputBox, inputString, guiStyle);
		// GUI.TextField returns the edited string, so the old and new values are compared and the
		// event fires only on change.
		if(oldString != inputString && textInputChanged != null)
			textInputChanged(inputName, oldString, inputString);
	}
	
	private void setTextInputToCache(string identifier) {
		if(inputName != string.Empty && identifier == inputName)
			PersistentStorage.saveData("input_"+inputName, inputString, false);
	}
	
	private string getInputString() {
		return inputString;
	}
	
	public static string getCachedInputString(string inputName) {
		return PersistentStorage.loadData("input_"+inputName, string.Empty);
	}
	
}
