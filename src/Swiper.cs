using UnityEngine;

/// <summary>
/// A script to detect horizontal swipes on the GUI.
/// </summary>
public class Swiper : MonoBehaviour {

	/// <summary>
	/// Only horizontal swipes are raised; nothing raises verticalSwipeHappened here.
	/// </summary>
	public delegate void horizontalSwipeHandler(int direction);
	public static event horizontalSwipeHandler horizontalSwipeHappened;
	
	public delegate void verticalSwipeHandler(int direction);
	public static event verticalSwipeHandler verticalSwipeHappened;
	
	//the "comfort zone" within which the user can move their
	//finger vertically whilst still having their horizontal movement count towards a swipe
	float comfortZone = 300f;
	
	//the minimum distance the user must travel to trigger a swipe
	float minSwipeDist = 20f;
	
	//the maximum amount of time it can take for a user to make a swipe
	float maxSwipeTime = 1f;
	
	private float startTime;
	private Vector2 startPos;
	private bool couldBeSwipe;

	// Use this for initialization
	void Start () {
		// Both thresholds scale with width/height, so on a 768x1024 screen the comfort zone is 225
		// and the minimum distance 15.
		comfortZone = comfortZone * Device.getCurrentAspectRatio();
		minSwipeDist = minSwipeDist * Device.getCurrentAspectRatio();
	}
		
	// Update is called once per frame
	void Update () {
		
		//Find initial touch that happens
		if(Input.touchCount > 0) {
			// Only the first touch is tracked; extra fingers are ignored.
			Touch touch = Input.touches[0];
			switch(touch.phase) {
			case TouchPhase.Began:
		        couldBeSwipe = true;
		        startPos = touch.position;
		        startTime = Time.time;
				break;
			case TouchPhase.Moved:
				//Check if the drag has strayed too far vertically
		        if(Mathf.Abs(touch.position.y - startPos.y) > comfortZone){
		            couldBeSwipe = false;
		        }
				break;
			case TouchPhase.Stationary:
				// Any pause during the touch cancels the swipe, even if it moves again later.
				couldBeSwipe = false;
				break;
			case TouchPhase.Ended:
				float swipeTime = Time.time - startTime;
		        // Only the horizontal distance counts; a vertical drift past the comfort zone
		        // already cancels the swipe.
		        float swipeDist = Mathf.Abs(touch.position.x - startPos.x);
				
				//If swipe movement is possible
		        if(couldBeSwipe && (swipeTime < maxSwipeTime) && (swipeDist > minSwipeDist)){
		            // It's a swipe
		            int swipeDirection = -1 * (int)Mathf.Sign(touch.position.x - startPos.x);
		            if(horizontalSwipeHappened != null)
						horizontalSwipeHappened(swipeDirection);
		        }
				break;
			}
		}
	}
}
