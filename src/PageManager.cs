/*
 * Snaps a row of page objects so the requested index sits at x 0.5 and the others at 0.8 steps to
 * either side, in response to PageControl.lockToPage. Subclasses supply the row through
 * setElements.
 */
using UnityEngine;

public class PageManager : MonoBehaviour{

	public delegate void pageDisplayHandler(int pageIndex);
	public static event pageDisplayHandler setActivePage;
	
	public const float PAGE_OFFSET = 0.8f;
	
	private int currentPage;
	private GameObject[] elements;
	
	void OnEnable() {
		PageControl.lockToPage += setPage;
	}
	
	void OnDisable() {
		PageControl.lockToPage -= setPage;
	}
	
	protected void setElements(GameObject[] elements) {
		this.elements = elements;
	}
	
	protected void setPage(int pageIndex) {
		// The index is clamped to 0 through Length−1, so 7 with 5 elements becomes 4. With no
		// elements, only the negative clamp applies.
		if(pageIndex < 0)
			pageIndex = 0;
		if(elements != null && pageIndex >= elements.Length)
			pageIndex = elements.Length - 1;
		
		if(elements != null)
		for(int index = 0; index < elements.Length; index++) {
			float offset = index - pageIndex;
			PositionHelper.setXPosition(elements[index], 0.5f+offset*PAGE_OFFSET);
			
			PageControl page = elements[index].GetComponent<PageControl>();
			if(page != null) {
				// Reassigns each page's index from its array position and makes the target page
				// selectable; the others keep their current flag.
				page.pageIndex = index;
				if(index == pageIndex)
					page.isSelectable = true;
			}
		}
	}
	
}
