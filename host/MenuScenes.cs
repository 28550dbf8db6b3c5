// The scene builders of the pages reached from the main menu: "leaderboard" and "other_games".
using UnityEngine;

namespace Host {
	public static partial class Scenes {
		static void leaderboard() {
			camera();
			LocalLeaderboardDisplay display = make("LocalLeaderboardDisplay", 0f, 0f, 0f).AddComponent<LocalLeaderboardDisplay>();
			// The title prefab sits at z 2, one above the other text prefabs, so TextView draws it
			// after them where they overlap.
			display.titlePrefab = asset(text("page title", string.Empty, 0f, 0f, 2f).gameObject).GetComponent<GUIText>();
			display.playerNamePrefab = asset(text("player name", string.Empty, 0f, 0f).gameObject).GetComponent<GUIText>();
			display.scorePrefab = asset(text("score", string.Empty, 0f, 0f).gameObject).GetComponent<GUIText>();
			GUITexture page = texture("page", "page", .5f, .5f, 0f, 0f);
			// A width and height of 0 give no pixel inset, so the page's drawn size is PAGE_OFFSET
			// times the screen size on each axis.
			page.transform.localScale = new Vector3(PageManager.PAGE_OFFSET, PageManager.PAGE_OFFSET, 1f);
			page.gameObject.AddComponent<PageControl>();
			display.movementControl = asset(page.gameObject).GetComponent<GUITexture>();
			text("LeaderboardTitleText", string.Empty, .5f, .96f).gameObject.AddComponent<LeaderboardTitleText>();
			mainMenuButton(.5f, .04f);
		}

		static void otherGames() {
			camera();
			GameObject games = make("InHouseGames", 0f, 0f, 0f);
			InHouseGames inHouseGames = games.AddComponent<InHouseGames>();
			games.AddComponent<Pagination>();
			GUITexture image = texture("game image", "no image", .5f, .6f, 512f, 512f, 1f);
			// The image is itself a button with the same action as Download, so pressing either
			// one does the same thing.
			image.gameObject.AddComponent<Button>().action = "ActionLoadGameURL";
			inHouseGames.adImage = image;
			inHouseGames.adTitle = text("game title", string.Empty, .5f, .92f);
			inHouseGames.downloadButton = button("Download", "ActionLoadGameURL", .5f, .26f).GetComponent<Button>();
			// The paging buttons sit a quarter of the screen width in from each side.
			button("Next", "ButtonActionChangePageNext", .75f, .15f);
			button("Previous", "ButtonActionChangePagePrevious", .25f, .15f);
			make("Swiper", 0f, 0f, 0f).AddComponent<Swiper>();
			mainMenuButton(.5f, .04f);
		}
	}
}
