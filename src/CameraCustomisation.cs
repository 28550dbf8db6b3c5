/*
 * On platforms other than iPhone and Android, fixes the main camera at a 4:5 aspect. Whenever the
 * fullscreen flag changes, it calls GridPositioner.resetGridPixels and raises resizeGUI so
 * GUIResize components rescale.
 */
using UnityEngine;

public class CameraCustomisation : MonoBehaviour {
	
	public delegate void resizeGUIHandler();
	public static event resizeGUIHandler resizeGUI;
	
	/// <summary>
	/// Static, so all instances share the last seen state. It starts false, so a game that starts
	/// fullscreen fires one resize on the first Update.
	/// </summary>
	static bool isFullScreen;
	
	float targetAspectWidth = 4f;
	float targetAspectHeight = 5f;
	
	void Awake () {
		if(Application.platform != RuntimePlatform.IPhonePlayer && 
				Application.platform != RuntimePlatform.Android) {
			Camera.main.aspect = targetAspectWidth/targetAspectHeight;
		}
	}
	
	void Update () {
		if(Application.platform != RuntimePlatform.IPhonePlayer && 
				Application.platform != RuntimePlatform.Android) {
			if(Screen.fullScreen != isFullScreen) {
				
				isFullScreen = Screen.fullScreen;
				GridPositioner.resetGridPixels();
				
				if(resizeGUI != null) {
					resizeGUI();
				}
			}
		}
	}
	
	
}
