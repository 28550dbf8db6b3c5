using UnityEngine;

/// <summary>
/// Base of a scene component that hands its content to the Pagination on the same object.
/// </summary>
public class PaginationSetup : MonoBehaviour {
	
	protected void setThisPaginationContent(GameObject[] content) {
		GetComponent<Pagination>().setContent(content);
	}
}
