/*
 * Points the base scene-loading button action at the leaderboard scene.
 */
using UnityEngine;

public class ActionLoadLeaderboard : ButtonActionSceneLoad {
	void Start () {
		sceneIdentifier = "leaderboard";
	}
}
