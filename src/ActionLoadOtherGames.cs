/*
 * Points the base scene-loading button action at the other games scene.
 */
using UnityEngine;

public class ActionLoadOtherGames : ButtonActionSceneLoad {
	void Start () {
		sceneIdentifier = "other_games";
	}
}
