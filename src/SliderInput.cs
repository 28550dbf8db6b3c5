/*
 * A slider knob the user drags between minX and maxX in screen-fraction units. While dragged, it
 * raises notifyOfChange with its name and a 0 to 1 fraction. Start clones a background and a title
 * beside the knob, and setSliderBounds narrows the range in desktop fullscreen.
 */
using UnityEngine;

public class SliderInput : GUIElement {
	
	public delegate void sliderHandler(string name, float percentage);
	public static event sliderHandler notifyOfChange;
	
	public float minX = 0.3f;
	public float maxX = 0.7f;
	public string name = string.Empty;
	
	public GameObject backgroundPrefab;
	private GameObject background;
	
	public GameObject titlePrefab;
	private GameObject title;
	
	/// <summary>
	/// Inspector bounds are kept so that fullscreen margins apply to them rather than to already
	/// adjusted values.
	/// </summary>
	private float originalMinX;
	private float originalMaxX;
	
	private bool isSelected = false;
	
	// Use this for initialization
	void Start () {
		originalMinX = minX;
		originalMaxX = maxX;
		
		if(Application.platform != RuntimePlatform.IPhonePlayer && 
				Application.platform != RuntimePlatform.Android) {
			// On desktop, setSliderBounds at the end of Start resets this to the stored bounds
			// unless Config.facebook is set or originalMinX is 0.
			minX = 0.4f;
			maxX = 0.6f;
		}
		
		isSelected = false;
		
		Vector3 position = gameObject.transform.position;
		position.z -= 1;
		// The background sits one unit nearer in z than the knob; the title sits one unit past the
		// knob and 0.03 higher.
		background = (GameObject) Instantiate(backgroundPrefab, position, backgroundPrefab.transform.rotation);
		position.z += 2f;
		position.y += 0.03f;
		title = (GameObject) Instantiate(titlePrefab, position, titlePrefab.transform.rotation);
		
		setSliderBounds();
	}
	
	void OnEnable() {
		if(background != null)
			background.SetActive(true);
		if(title != null)
			title.SetActive(true);
		
		// OnEnable runs before Start, while the stored bounds are still 0, so this first call
		// leaves the range unchanged.
		setSliderBounds();
	}
	
	void OnDisable() {
		if(background != null)
			background.SetActive(false);
		if(title != null)
			title.SetActive(false);
		
		setSliderBounds();
	}
	
	void setSliderBounds() {
		if(!Config.facebook && 
				Application.platform != RuntimePlatform.IPhonePlayer && 
				Application.platform != RuntimePlatform.Android &&
				originalMinX != 0) {
			if(Screen.fullScreen) {
				// For example, inspector bounds of 0.3 to 0.7 become 0.4 to 0.6 in fullscreen.
				float margin = 0.1f;
				
				minX = originalMinX + margin;
				maxX = originalMaxX - margin;
			} else {
				minX = originalMinX;
				maxX = originalMaxX;
			}
		}
	}
	
	public void setPercentage(float percentage) {
		
		if(percentage <= 0)
			percentage = 0;
		else if(percentage >= 1)
			percentage = 1;
		
		// Linear map: on 0.3 to 0.7, a value of 0.25 gives 0.4.
		float newX = minX + (maxX-minX)*percentage;
		
		PositionHelper.setXPosition(gameObject, newX);
	}
	
	
	void OnMouseDown() {
		isSelected = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Releasing the button ends any drag, and dragging continues only while the left button
		// stays held after a press on this slider.
		if(Input.GetMouseButtonUp(0)) {
			isSelected = false;
		} else if(Input.GetMouseButton(0) && isSelected) {
			Vector2 mousePosition = PositionHelper.getMousePositionForGUI();
			
			// A pointer outside the range moves nothing and sends nothing, so the knob stays at
			// its last in-range spot rather than the edge.
			if(mousePosition.x >= minX && mousePosition.x <= maxX) {
				PositionHelper.setXPosition(gameObject, mousePosition.x);
			
				if(notifyOfChange != null) {
					float percentage = (mousePosition.x-minX)/(maxX-minX);
					// Values within 1% of either end snap to exactly 0 or 1; for example, x 0.302
					// on 0.3 to 0.7 gives 0.005, which is sent as 0.
					if(percentage <= 0.01f)
						percentage = 0;
					else if(percentage >= 0.99f)
						percentage = 1f;
					notifyOfChange(name, percentage);
				}
			}
		}
		
		
	}
}
