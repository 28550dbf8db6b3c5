/*
 * Asks listeners to cache the text input named inputName, then reads that cached string back into
 * inputValue.
 */
using UnityEngine;

public class ButtonActionGetTextInput : ButtonAction {
	
	public delegate void textInputHandler(string inputName);
	public static event textInputHandler setInputTextToCache;
	
	public string inputName;
	public string inputValue;
	
	public override void performAction() {
		if(setInputTextToCache != null)
			setInputTextToCache(inputName);
		// Runs after the event is raised, so the read sees any value the listeners just saved.
		inputValue = TextBoxInput.getCachedInputString(inputName);
	}
	
}
