/*
 * Clones a button prefab, stores its up and down action names and its label text, then sets the
 * button's depth to 1 and depth 3 on a child named MenuButtonLabel.
 */
using System;
using UnityEngine;

public static class ButtonFactory {
	
	//Create and return a GameObject containing the button.
	public static GameObject createButton(GameObject buttonPrefab, string text, 
					string upAction, string downAction) {
		
		GameObject button = UnityEngine.Object.Instantiate(buttonPrefab) as GameObject;
		// These names are set right after cloning, and Button.Start reads them later to attach the
		// action components.
		button.GetComponent<Button>().action = upAction;
		button.GetComponent<Button>().downAction = downAction;
		
		GUIText guiText = button.GetComponent<Button>().getLabel().GetComponent<GUIText>();
		guiText.text = text;
		
		PositionHelper.setZPosition(button.gameObject, 1f);
		PositionHelper.setZPosition(button.gameObject.transform.FindChild("MenuButtonLabel").gameObject, 3f);
		
		return button;
	}
}
