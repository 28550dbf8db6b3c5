/*
 * Thin wrappers over the screen size. The cast makes the aspect a float division, for example
 * 1536/2048 = 0.75.
 */
using UnityEngine;

public static class Device {
	
	public static int getResolutionHeight() {
		return Screen.height;
	}
	
	public static int getResolutionWidth() {
		return Screen.width;
	}
	
	public static float getCurrentAspectRatio() {
		return (float) getResolutionWidth()/getResolutionHeight();
	}
}
