/*
 * Scales a GUIText's font size and pixel offset, and a GUITexture's pixel inset, from a 768×1024
 * design size to the current screen. It runs on Start and on every CameraCustomisation.resizeGUI
 * event. On iPhone and Android the factor is screen width/768; elsewhere it is screen height/1024.
 */
using UnityEngine;

public class GUIResize : MonoBehaviour {
	
	public static float targetWidth = 768; //actual
	public static float targetHeight = 1024; //actual
	
	/// <summary>
	/// When set, the texture's y and height use the height ratio while x and width use scaleX. This
	/// only differs on iPhone and Android, where scaleX is width-based.
	/// </summary>
	public bool scaleByWidthAndHeight = false;
	
	// The design-size values, kept at the first resize so that each resize scales from them.
	bool designKept = false;
	int designFontSize;
	Vector2 designPixelOffset;
	Rect designPixelInset;
	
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
			scaleX = getAlternateRatio();
		}
		
		GUIText guiText = GetComponent<GUIText>();
		if(guiText != null) {
			if(!designKept) {
				designFontSize = guiText.fontSize;
				designPixelOffset = guiText.pixelOffset;
			}
			// For example, a design font of 20 on a 1536-wide phone gives scaleX 2 and size 40.
			// The int cast truncates any fraction.
			guiText.fontSize = (int) (designFontSize * scaleX);
			guiText.pixelOffset = designPixelOffset * scaleX;
		}
		
		GUITexture guiTexture = GetComponent<GUITexture>();
		if(guiTexture != null) {
			float scaleY = scaleX;
			
			if(scaleByWidthAndHeight) {
				scaleY = getAlternateRatio();
			}
			
			if(!designKept) {
				designPixelInset = guiTexture.pixelInset;
			}
			Rect texturePosition = designPixelInset;
			texturePosition.x *= scaleX;
			texturePosition.y *= scaleY;
			
			texturePosition.width *= scaleX;
			texturePosition.height *= scaleY;
			
			
			guiTexture.pixelInset = texturePosition;
		}
		designKept = true;
	}
	
	/// <summary>
	/// Always uses the width ratio regardless of platform, unlike doResize.
	/// </summary>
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
