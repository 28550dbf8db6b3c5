/*
 * Darkens the button's GUI texture while it is pressed and restores its starting color when the
 * press is reversed.
 */
using UnityEngine;

public class ActionShowPressed : ButtonAction {
	private GUITexture buttonTexture;
	private Color originalColor;
	private Color pressedColor;
	
	void Start () {
		buttonTexture = button.gameObject.GetComponent<GUITexture>();
		originalColor = buttonTexture.color;
		
		pressedColor = new Color(.1f, .1f, .1f, 1f);
	}
	
	public override void performAction () {
		buttonTexture.color = pressedColor;
	}
	
	public override void reverseAction () {
		buttonTexture.color = originalColor;
	}
}
