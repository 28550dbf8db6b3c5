using UnityEngine;

public class ButtonActionChangePagePrevious : ButtonActionChangePage {
	
	// Use this for initialization
	void Start () {
		// Raises incrementPage with -1.
		pageIncrement = -1;
	}
}
