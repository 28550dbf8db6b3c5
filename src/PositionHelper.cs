using UnityEngine;

/// <summary>
/// Sets single coordinates of an object's position, and gives the pointer in GUI space (0 to 1
/// across the screen).
/// </summary>
public static class PositionHelper {
	
	public static void setXPosition(GameObject gameObject, float x) {
		Vector3 position = gameObject.transform.position;
		position.x = x;
		gameObject.transform.position = position;
	}
	
	public static void setYPosition(GameObject gameObject, float y) {
		Vector3 position = gameObject.transform.position;
		position.y = y;
		gameObject.transform.position = position;
	}
	
	public static void setZPosition(GameObject gameObject, float z) {
		Vector3 position = gameObject.transform.position;
		position.z = z;
		gameObject.transform.position = position;
	}
	
	/// <summary>
	/// Each nested child sits 2 above its parent in z, as GUIElement.setZPosition does.
	/// </summary>
	public static void setNestedObjectsZPosition(GameObject gameObject, float z) {
		setZPosition(gameObject, z);
		foreach(Transform child in gameObject.transform) {
			setNestedObjectsZPosition(child.gameObject, z+2);
		}
	}
	
	public static Vector2 getMousePositionForGUI() {
		return new Vector2(Input.mousePosition.x/Screen.width, Input.mousePosition.y/Screen.height);
	}
	
	public static Vector3 getMousePositionForGUIKeepZ(Vector3 position) {
		Vector2 mousePosition = getMousePositionForGUI();
		return new Vector3(mousePosition.x, mousePosition.y, position.z);
	}
}
