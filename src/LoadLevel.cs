using UnityEngine;

public class LoadLevel : ButtonActionSceneLoad {
	// Use this for initialization

	void Start () 
	{
        // The scene to open is fixed here; the base class does the loading.
        sceneIdentifier = "level";
	}
}
