/*
 * A popup-toggle button action that targets the sound menu.
 */
using UnityEngine;

public class ActionShowSoundOptions : ButtonActionTogglePopupMenu {
	void Start () {
		menuIdentifier = "sound_menu";
	}
	
	public override void performAction () {
		base.performAction();
	}
}
