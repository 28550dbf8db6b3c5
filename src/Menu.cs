/*
 * Instantiates each prefab in menuItemPrefabs as a vertical column centred on this object's y at x
 * 0.5, one unit deeper in z than the menu, and ensures each item has a GUIResize.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	public GameObject[] menuItemPrefabs;
	public GameObject[] menuItems;
	
	public Vector3 initialPosition;
	public float ySeparation = 0.1f;
	
	void Start () {
		setup();
	}
	
	public void setup() {
		menuItems = new GameObject[menuItemPrefabs.Length];
		
		Vector3 position = transform.position;
		// Recorded so that PopupMenu can move the menu back here after hiding it.
		initialPosition = position;
		
		// The top item sits half the column's span above centre. For example, 3 items with
		// separation 0.1 at y 0.5 land at 0.6, 0.5 and 0.4.
		float startYPosition = position.y + ((menuItemPrefabs.Length-1)*(ySeparation/2));
		float guiY = 0;
		for(int menuItemIndex = 0; menuItemIndex < menuItemPrefabs.Length; menuItemIndex++) {
			guiY = startYPosition - menuItemIndex*ySeparation;
			
			GameObject menuItem = Instantiate(menuItemPrefabs[menuItemIndex]) as GameObject;
			PositionHelper.setXPosition(menuItem, 0.5f);
			PositionHelper.setYPosition(menuItem, guiY);
			PositionHelper.setNestedObjectsZPosition(menuItem, position.z+1);
			
			GUIResize guiResize = menuItem.GetComponent<GUIResize>();
			if(guiResize == null) {
				guiResize = menuItem.AddComponent<GUIResize>();
			}
			
			menuItems[menuItemIndex] = menuItem;
		}
	}
	
	
}
