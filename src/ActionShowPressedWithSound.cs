/*
 * Darkens the button's GUI texture on press and restores its starting color when the press is
 * reversed. Each press also raises a static event that listeners can use to play a sound.
 */
using UnityEngine;

public class ActionShowPressedWithSound : ButtonAction {
	private GUITexture buttonTexture;
	private Color originalColor;
	private Color pressedColor;
	
	public delegate void buttonSoundHandler ();
	public static event buttonSoundHandler playSound;
	
	// Use this for initialization
	void Start () {
		buttonTexture = button.gameObject.GetComponent<GUITexture>();
		originalColor = buttonTexture.color;
		
		pressedColor = new Color(.1f, .1f, .1f, 1f);
	}
	
	public override void performAction () {
		buttonTexture.color = pressedColor;
		if (playSound != null) {
			playSound();
		}
	}
	
	public override void reverseAction () {
		buttonTexture.color = originalColor;
	}
}
