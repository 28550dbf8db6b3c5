/*
 * Raises the static toggleMenu event with menuIdentifier, and each listening popup menu compares
 * it against its own identifier.
 */
using UnityEngine;

public class ButtonActionTogglePopupMenu : ButtonAction {
	
	public delegate void popupMenuHandler(string menuIdentifier);
	public static event popupMenuHandler toggleMenu;
	
	public string menuIdentifier;
	
	
	public override void performAction() {
		if(toggleMenu != null)
			toggleMenu(menuIdentifier);
	}
}
