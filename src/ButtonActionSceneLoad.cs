/*
 * Loads the scene named by sceneIdentifier through SceneLoader.
 */
using UnityEngine;

public class ButtonActionSceneLoad : ButtonAction {
	
	public string sceneIdentifier;
	
	public override void performAction() {
		SceneLoader.load(sceneIdentifier);
	}
	
}
