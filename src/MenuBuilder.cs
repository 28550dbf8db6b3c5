/*
 * Holds menu prefabs, built items and vertical spacing as inspector fields.
 */
using UnityEngine;

public class MenuBuilder : MonoBehaviour {
	
	public GameObject[] menuItemPrefabs;
	public GameObject[] menuItems;
	public float ySeparation = 0.1f;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	public void setMenuItems(GameObject[] menuItems) {
	
	}
}
