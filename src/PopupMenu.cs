/*
 * A Menu that is shown or hidden when ButtonActionTogglePopupMenu.toggleMenu names its
 * menuIdentifier. Showing moves it back to where setup found it, activates the items and sets
 * their z 2 units deeper. Hiding moves it to (10,10,10) and deactivates the items.
 */
using UnityEngine;

public class PopupMenu : Menu {
	
	public bool menuShowing;
	public string menuIdentifier = string.Empty;
	Vector3 movedPosition = new Vector3(10,10,10);
	
	void OnEnable() {
		ButtonActionTogglePopupMenu.toggleMenu += toggleDisplay;
	}
	
	void OnDisable() {
		ButtonActionTogglePopupMenu.toggleMenu -= toggleDisplay;
	}
	
	public void toggleDisplay(string menuIdentifier) {
		if(menuIdentifier == this.menuIdentifier) {
			menuShowing = !menuShowing;
			setDisplay();
		}
	}
	
	// Use this for initialization
	void Start () {
		// setup must run first, because it records initialPosition and fills menuItems, both of
		// which setDisplay uses.
		setup();
		setDisplay();
	}
	
	void setDisplay() {
		if(menuShowing) {
			gameObject.transform.position = initialPosition;
			for(int i = 0; i < menuItems.Length; i++) {
				menuItems[i].gameObject.SetActive(true);
				GUIElement guiElement = menuItems[i].GetComponent<GUIElement>();
				if(guiElement != null) {
					guiElement.setZPosition(initialPosition.z+2);
				}
			}
		} else {
			gameObject.transform.position = movedPosition;
			for(int i = 0; i < menuItems.Length; i++) {
				menuItems[i].gameObject.SetActive(false);
			}
		}
	}
}
