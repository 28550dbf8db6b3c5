/*
 * Clicking this object raises a static event asking for a line drop.
 */
using UnityEngine;

public class BlockDrop : MonoBehaviour {
	public delegate void blockDropHandler ();
	public static event blockDropHandler dropLine;
	
	void OnMouseDown () {
		if (dropLine != null) {
			dropLine();
		}
	}
}
