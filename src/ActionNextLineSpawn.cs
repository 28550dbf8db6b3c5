/*
 * On press during play, raises a static event asking for a new line at once, and relabels its
 * button whenever the spawner announces the next spawn.
 */
using UnityEngine;

public class ActionNextLineSpawn : ButtonAction {
	public delegate void spawnLineNowHandler ();
	public static event spawnLineNowHandler spawnLineNow;
	
	void OnEnable () {
		LineSpawner.nextSpawnIn += nextSpawnIn;
	}
	
	void OnDisable () {
		LineSpawner.nextSpawnIn -= nextSpawnIn;
	}
	
	public override void performAction () {
		if (GameState.isState("play") && spawnLineNow != null) {
			spawnLineNow();
		}
	}
	
	private void nextSpawnIn (int seconds) {
		button.getLabel().guiText.text = "Next";
	}
}
