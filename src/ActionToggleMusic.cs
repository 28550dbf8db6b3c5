/*
 * Toggles music playback on press and labels the button On when music volume is above zero, Off
 * otherwise.
 */
using UnityEngine;

public class ActionToggleMusic : ButtonAction {
	
	void Start () {
		setLabel();
	}
	
	public override void performAction () {
		Music.togglePlay();
		setLabel();
	}
	
	private void setLabel () {
		string labelText = "Music: ";
		if (Music.getVolume() > 0) {
			labelText = labelText + "On";
		} else {
			labelText = labelText + "Off";
		}
		
		button.getLabel().guiText.text = labelText;
	}
}
