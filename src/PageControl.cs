/*
 * A draggable page in a horizontal row. Pressing a page deselects every page, then selects the
 * pressed one. While selected, it raises movePage each frame so every page positions itself at its
 * index offset from the pointer, and it follows the pointer vertically. On release it raises
 * lockToPage so PageManager snaps to the nearest page.
 */
using UnityEngine;

public class PageControl : MonoBehaviour{

	public delegate void pageDeselectionHandler();
	public static event pageDeselectionHandler deselectAllPages;
	
	public delegate void pageLockHandler(int pageIndex);
	public static event pageLockHandler lockToPage;
	
	public delegate void pageMoveHandler(int pageIndex, Vector3 relativePos);
	public static event pageMoveHandler movePage;
	
	
	public int pageIndex;
	public bool isSelected = false;
	public bool isSelectable = true;
	
	/// <summary>
	/// The vertical gap between page and pointer at grab time. A value of 0 means it is not yet
	/// recorded, and it is reset on release.
	/// </summary>
	public float mouseOffset = 0f;
	
	void OnEnable() {
		deselectAllPages += deselectPage;
		movePage += positionPage;
		PageManager.setActivePage += setActivePage;
	}
	
	void OnDisable() {
		deselectAllPages -= deselectPage;
		movePage -= positionPage;
		PageManager.setActivePage -= setActivePage;
	}
	
	void deselectPage() {
		isSelected = false;
	}
	
	void selectPage() {
		isSelected = true;
	}
	
	void setActivePage(int pageIndex) {
	}
	
	void positionPage(int pageIndex, Vector3 relativePos) {
		// For example, this page is 3, the dragged page is 1 and the pointer x is 0.4, so x = 0.4
		// + 2·0.8 = 2.0.
		float offset = this.pageIndex - pageIndex;
		PositionHelper.setXPosition(gameObject, relativePos.x + offset*PageManager.PAGE_OFFSET);
		
		// y depends only on this page's scale: scale y 1.0 gives 0.5 − 0.2/2 = 0.4.
		float yPos = 0.5f - Mathf.Abs(gameObject.transform.localScale.y-PageManager.PAGE_OFFSET)/2.0f;
		PositionHelper.setYPosition(gameObject, yPos);
	}
	
	void OnMouseDown() {
		if(deselectAllPages != null) 
			deselectAllPages();
		
		if(isSelectable) {
			selectPage();
			
			Vector2 mousePosition = PositionHelper.getMousePositionForGUI();
			if(mouseOffset == 0f)
				mouseOffset = transform.position.y - mousePosition.y;
		}
	}
	
	void Start () {
		mouseOffset = 0f;
	}
	
	void Update () {
		// For example, page 2 released at x −0.3 gives 2 + round(0.8/0.8) = 3.
		if(Input.GetMouseButtonUp(0) && isSelected) {
			mouseOffset = 0f;
			if(deselectAllPages != null) 
				deselectAllPages();
			// Settles on the page nearest the centre; pages sit PAGE_OFFSET apart from this one.
			if(lockToPage != null)
				lockToPage(pageIndex + Mathf.RoundToInt((0.5f - transform.position.x) / PageManager.PAGE_OFFSET));
		}
		
		if(isSelected) {
			if(movePage != null)
				movePage(pageIndex, PositionHelper.getMousePositionForGUIKeepZ(gameObject.transform.position));
		
			Vector2 mousePosition = PositionHelper.getMousePositionForGUI();
			// Runs after movePage, so this y overrides the y that positionPage just set on this
			// page.
			PositionHelper.setYPosition(gameObject, mousePosition.y+mouseOffset);
		}
	}
	
}
