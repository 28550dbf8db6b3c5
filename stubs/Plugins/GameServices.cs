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
	// The sign-in of this run: it lives on a kept object, so a new run (the engine reset) starts
	// signed out with no listeners.
	public static IDispatcher dispatcher {
		get { return Singletone<GameCenterSession>.instance.dispatcher; }
	}

	public static void init () {
		Singletone<GameCenterSession>.instance.authenticate();
	}

	public static void reportScore (int score, string leaderboardId) {
		Debug.Log("Game Center: score " + score + " reported to " + leaderboardId);
	}
}

// Gives Game Center, which is not a component, its listeners and the frames its sign-in waits for.
class GameCenterSession : MonoBehaviour {
	public readonly EventDispatcher dispatcher = new EventDispatcher();
	bool authenticating;
	bool authenticated;

	public void authenticate () {
		if (authenticating || authenticated) {
			return;
		}
		authenticating = true;
		StartCoroutine(authenticateNextFrame());
	}

	IEnumerator authenticateNextFrame () {
		yield return null;
		authenticating = false;
		authenticated = true;
		Debug.Log("Game Center: player authenticated");
		dispatcher.dispatch("game_center_player_authenticated");
	}
}
