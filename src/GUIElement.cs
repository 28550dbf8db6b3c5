/*
 * Base for GUI pieces. setZPosition sets this object's z, then recurses into direct children that
 * hold a GUIElement, each level 2 units further, for example 1, then 3, then 5.
 */
using UnityEngine;

public class GUIElement : MonoBehaviour {
	
	public void setZPosition(float zPos) {
		
		Vector3 currentPos = transform.position;
		currentPos.z = zPos;
		transform.position = currentPos;
		
		foreach(Transform child in transform) {
			GUIElement guiElement = child.GetComponent<GUIElement>();
			if(guiElement != null) {
				guiElement.setZPosition(zPos+2);
			}
		}
	}
}
