// Stand-in for the game service plugins (Google Play games on Android, Game Center on iOS): sign-in
// succeeds on the frame after it is asked for, and scores are logged instead of sent.
using System.Collections;
using UnityEngine;

// The Android plugin's settings; the games API is off until the game switches it on.
public class AndroidNativeSettings {
	public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();

	public bool EnableGamesAPI;
}

/// <summary>
/// A game service's sign-in: it succeeds once, on the frame after it is asked for, so a listener
/// added right after the request hears the service's event.
/// </summary>
public class GameServiceSignIn : MonoBehaviour {
	public readonly EventDispatcher listeners = new EventDispatcher();
	bool signingIn;
	bool signedIn;

	protected void signIn (string logLine, string eventName) {
		if (signingIn || signedIn) {
			return;
		}
		signingIn = true;
		StartCoroutine(signInNextFrame(logLine, eventName));
	}

	IEnumerator signInNextFrame (string logLine, string eventName) {
		yield return null;
		signingIn = false;
		signedIn = true;
		Debug.Log(logLine);
		listeners.dispatch(eventName);
	}
}

public class GooglePlayConnection : GameServiceSignIn {
	public void addEventListener (string eventName, EventHandlerFunction handler) {
		listeners.addEventListener(eventName, handler);
	}

	public void removeEventListener (string eventName, EventHandlerFunction handler) {
		listeners.removeEventListener(eventName, handler);
	}

	public void connect () {
		if (!AndroidNativeSettings.Instance.EnableGamesAPI) {
			Debug.Log("Google Play: games API is off, not connecting");
			return;
		}
		signIn("Google Play: player connected", "player_connected");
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
		get { return Singletone<GameCenterSession>.instance.listeners; }
	}

	public static void init () {
		Singletone<GameCenterSession>.instance.authenticate();
	}

	public static void reportScore (int score, string leaderboardId) {
		Debug.Log("Game Center: score " + score + " reported to " + leaderboardId);
	}
}

// Gives Game Center, which is not a component, its listeners and the frames its sign-in waits for.
class GameCenterSession : GameServiceSignIn {
	public void authenticate () {
		signIn("Game Center: player authenticated", "game_center_player_authenticated");
	}
}
