/*
 * Shows the time to the next line as a GUI texture that shrinks about its center as the spawner
 * reports progress. A click during play asks for a line at once. It hides itself on beginner.
 */
using UnityEngine;

public class CountdownToRow : MonoBehaviour {
	public delegate void spawnLineNowHandler ();
	public static event spawnLineNowHandler spawnLineNow;
	
	private GUITexture guiTexture;
	private float initialWidth = -10f;
	private float initialHeight = -10f;
	
	void OnEnable () {
		LineSpawner.nextSpawnCountdown += nextSpawnCountdown;
	}
	
	void OnDisable () {
		LineSpawner.nextSpawnCountdown -= nextSpawnCountdown;
	}
	
	void OnMouseUp () {
		if (GameState.isState("play") && spawnLineNow != null) {
			spawnLineNow();
		}
	}
	
	void Start () {
		if (Difficulty.getCurrentDifficulty() == Difficulty.DIFFICULTY_BEGINNER) {
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The texture and its starting size are fetched lazily on the first countdown report.
	/// </summary>
	void init () {
		guiTexture = GetComponent<GUITexture>();
		initialWidth = guiTexture.pixelInset.width;
		initialHeight = guiTexture.pixelInset.height;
	}
	
	void nextSpawnCountdown (float percentage) {
		if (guiTexture == null) {
			init();
		}
		
		// For example, at 0.25 progress a 100-pixel inset becomes 75 pixels, offset by -37.5 to
		// stay centered.
		float inversePercentage = 1f-percentage;
		Rect adjustedPixelInset = guiTexture.pixelInset;
		
		adjustedPixelInset.width = initialWidth*inversePercentage;
		adjustedPixelInset.height = initialHeight*inversePercentage;
		adjustedPixelInset.x = 0-(adjustedPixelInset.width/2);
		adjustedPixelInset.y = 0-(adjustedPixelInset.height/2);
		
		guiTexture.pixelInset = adjustedPixelInset;
	}
}
