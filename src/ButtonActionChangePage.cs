/*
 * Broadcasts a page step through the static incrementPage event. Subclasses set pageIncrement,
 * which defaults to +1.
 */
using UnityEngine;

public class ButtonActionChangePage : ButtonAction {
	
	public delegate void pageChangeHandler(int increment);
	public static event pageChangeHandler incrementPage;

	protected int pageIncrement = +1;
	
	public override void performAction() {
		if(incrementPage != null)
			incrementPage(pageIncrement);
	}
	
}
