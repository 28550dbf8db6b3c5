/*
 * Points the base scene-loading button action at the main menu scene.
 */
using UnityEngine;

public class ActionLoadMainMenu : ButtonActionSceneLoad {
	void Start () {
		sceneIdentifier = "mainmenu";
	}
}
