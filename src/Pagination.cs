using UnityEngine;

/// <summary>
/// Holds the content and the current page. The page buttons and horizontal swipes move it by their
/// step, staying within the content, and every change is announced with the page's element.
/// </summary>
public class Pagination : MonoBehaviour {
	
	public delegate void pageChangeNotificationHandler(int page, GameObject currentElement);
	public static event pageChangeNotificationHandler pageChanged;
	
	private GameObject[] content = new GameObject[0];
	private int currentPage;
	
	void OnEnable() {
		ButtonActionChangePage.incrementPage += changePage;
		Swiper.horizontalSwipeHappened += changePage;
	}
	
	void OnDisable() {
		ButtonActionChangePage.incrementPage -= changePage;
		Swiper.horizontalSwipeHappened -= changePage;
	}
	
	public void setContent(GameObject[] content) {
		this.content = content;
		currentPage = 0;
		notifyPageChanged();
	}
	
	/// <summary>
	/// A step past either end stops at that end, and a page that does not change is not announced.
	/// </summary>
	public void changePage(int increment) {
		int page = currentPage+increment;
		if(page >= content.Length)
			page = content.Length-1;
		if(page < 0)
			page = 0;
		
		if(page != currentPage) {
			currentPage = page;
			notifyPageChanged();
		}
	}
	
	private void notifyPageChanged() {
		if(currentPage < content.Length && pageChanged != null) {
			pageChanged(currentPage, content[currentPage]);
		}
	}
}
