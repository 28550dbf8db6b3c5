using UnityEngine;

/// <summary>
/// Scales GUI text and textures from a 768x1024 design size to the current screen.
/// </summary>
public class GUIResize : MonoBehaviour {
	
	public static float targetWidth = 768; //actual
	public static float targetHeight = 1024; //actual
	
	public bool scaleByWidthAndHeight = false;
	
	void OnEnable() {
		CameraCustomisation.resizeGUI += doResize;
	}
	
	void OnDisable() {
		CameraCustomisation.resizeGUI -= doResize;
	}
	
	// Use this for initialization
	void Start () {
		doResize();
	}
	
	public void doResize() {
		float scaleX = getRatio();
		
		if(Application.platform != RuntimePlatform.IPhonePlayer && 
				Application.platform != RuntimePlatform.Android) {
			// Desktop scales by height, phones by width: on a 1536-wide phone the factor is 2.
			scaleX = getAlternateRatio();
		}
		
		GUIText guiText = GetComponent<GUIText>();
		if(guiText != null) {
			// Values are multiplied in place, so each resize compounds the previous one rather
			// than restarting from the design size.
			guiText.fontSize = (int) (guiText.fontSize * scaleX);
			Vector2 offset = guiText.pixelOffset;
			guiText.pixelOffset = offset * scaleX;
		}
		
		GUITexture guiTexture = GetComponent<GUITexture>();
		if(guiTexture != null) {
			float scaleY = scaleX;
			
			if(scaleByWidthAndHeight) {
				// With this flag, textures stretch vertically by height while keeping width
				// scaling.
				scaleY = getAlternateRatio();
			}
			
			Rect texturePosition = guiTexture.pixelInset;
			texturePosition.x *= scaleX;
			texturePosition.y *= scaleY;
			
			texturePosition.width *= scaleX;
			texturePosition.height *= scaleY;
			
			
			guiTexture.pixelInset = texturePosition;
		}
	}
	
	public static int fontSize(int fontSize) {
		float scaleX = getRatio();
		return (int) (fontSize * scaleX);
	}
	
	public static float getRatio() {
		return Screen.width / targetWidth;
	}
	
	public static float getAlternateRatio() {
		return Screen.height / targetHeight;
	}
	
}
