using UnityEngine;

public class ButtonActionChangePageNext : ButtonActionChangePage {
	
	// Use this for initialization
	void Start () {
		// Raises incrementPage with +1.
		pageIncrement = +1;
	}
}
