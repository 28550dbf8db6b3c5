// Stand-in for the game service plugins (Google Play games on Android, Game Center on iOS): sign-in
// succeeds on the frame after it is asked for, and scores are logged instead of sent.
using System.Collections;
using UnityEngine;

// The Android plugin's settings; the games API is off until the game switches it on.
public class AndroidNativeSettings {
	public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();

	public bool EnableGamesAPI;
}

public class GooglePlayConnection : MonoBehaviour {
	readonly EventDispatcher listeners = new EventDispatcher();
	bool connecting;
	bool connected;

	public void addEventListener (string eventName, EventHandlerFunction handler) {
		listeners.addEventListener(eventName, handler);
	}

	public void connect () {
		if (!AndroidNativeSettings.Instance.EnableGamesAPI) {
			Debug.Log("Google Play: games API is off, not connecting");
			return;
		}
		if (connecting || connected) {
			return;
		}
		connecting = true;
		StartCoroutine(connectNextFrame());
	}

	IEnumerator connectNextFrame () {
		yield return null;
		connecting = false;
		connected = true;
		Debug.Log("Google Play: player connected");
		listeners.dispatch("player_connected");
	}
}

public class GooglePlayManager : MonoBehaviour {
	public void submitScoreById (string leaderboardId, int score) {
		Debug.Log("Google Play: score " + score + " submitted to " + leaderboardId);
	}
}

public static class GameCenterManager {
	public static readonly IDispatcher dispatcher = new EventDispatcher();
	static bool authenticating;
	static bool authenticated;

	public static void init () {
		if (authenticating || authenticated) {
			return;
		}
		authenticating = true;
		Singletone<GameCenterFrames>.instance.StartCoroutine(authenticateNextFrame());
	}

	static IEnumerator authenticateNextFrame () {
		yield return null;
		authenticating = false;
		authenticated = true;
		Debug.Log("Game Center: player authenticated");
		dispatcher.dispatch("game_center_player_authenticated");
	}

	public static void reportScore (int score, string leaderboardId) {
		Debug.Log("Game Center: score " + score + " reported to " + leaderboardId);
	}
}

// Gives Game Center, which is not a component, the frames its sign-in waits for.
class GameCenterFrames : MonoBehaviour {
}
