/*
 * Points the base scene-loading button action at the tutorial scene.
 */
using UnityEngine;

public class ActionLoadTutorial : ButtonActionSceneLoad {
	void Start () {
		sceneIdentifier = "tutorial";
	}
}
