/*
 * Connects the player to the platform's game service (Google Play on Android, Game Center on iOS)
 * and posts scores to its leaderboards. The static isLoaded flag is set and cleared by the
 * service's authenticated, failed and disconnected events. Start begins a connection only while
 * the flag is false. saveToLeaderboard reads the same flag, so a score sent before authentication
 * succeeds is dropped without notice.
 */
using UnityEngine;

public class ExternalGameService : MonoBehaviour {

	public static bool isLoaded = false;

	void Start()
	{
		if ( !isLoaded )
		{
			loadExternalService();
		}
	}


	void loadExternalService() 
	{
        registerExternalAchievements();
        
        if ( Application.platform == RuntimePlatform.Android )
        {
			AndroidNativeSettings.Instance.EnableGamesAPI = true;
            Singletone<GooglePlayConnection>.instance.connect();
			// Listeners of an earlier load are taken off first, so each event is handled once.
			Singletone<GooglePlayConnection>.instance.removeEventListener("player_connected", setExternalServiceAuthenticated);
			Singletone<GooglePlayConnection>.instance.removeEventListener("player_disconnected", setExternalServiceNotAuthenticated);
			Singletone<GooglePlayConnection>.instance.addEventListener("player_connected", setExternalServiceAuthenticated);
            Singletone<GooglePlayConnection>.instance.addEventListener("player_disconnected", setExternalServiceNotAuthenticated);

        }
        else if ( Application.platform == RuntimePlatform.IPhonePlayer )
        {

			GameCenterManager.init();
			
			// As on Android, each handler is removed before it is added, so a repeat load does not
			// stack a second subscription.
			GameCenterManager.dispatcher.removeEventListener("game_center_player_authenticated", setExternalServiceAuthenticated);
			GameCenterManager.dispatcher.removeEventListener("game_center_player_authentification_failed", setExternalServiceNotAuthenticated);
			GameCenterManager.dispatcher.addEventListener("game_center_player_authenticated", setExternalServiceAuthenticated);
			GameCenterManager.dispatcher.addEventListener("game_center_player_authentification_failed", setExternalServiceNotAuthenticated);
		}
	}

	static void setExternalServiceAuthenticated()
	{
		isLoaded = true;
	}
	
	static void setExternalServiceNotAuthenticated()
	{
		isLoaded = false;
	}
	
	static void registerExternalAchievements() 
	{
	}
	
	public static void saveToLeaderboard(string leaderboardID, int score)
	{
		if ( isLoaded )
		{
			if ( Application.platform == RuntimePlatform.Android )
			{
				// The two platform calls take the score and the leaderboard ID in opposite orders.
				Singletone<GooglePlayManager>.instance.submitScoreById(leaderboardID, score);
			}
			else if ( Application.platform == RuntimePlatform.IPhonePlayer )
			{
				GameCenterManager.reportScore(score, leaderboardID);
			}
		}
	}
}
