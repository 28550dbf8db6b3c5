using UnityEngine.SceneManagement;

public static class SceneLoader {
	
	/// <summary>
	/// Loads the scene of that name; the load takes effect at the end of the frame.
	/// </summary>
	public static void load(string sceneIdentifier) {
		SceneManager.LoadScene(sceneIdentifier);
	}
}
