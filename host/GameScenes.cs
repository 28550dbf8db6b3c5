// The scene builders of a game: "level" and "tutorial", which share the board.
using UnityEngine;

namespace Host {
	public static partial class Scenes {
		static void level() {
			// The pause popup's buttons become assets, so they leave the scene's object list and
			// are never live; they are reached only through the popup's menuItemPrefabs, like
			// every asset(...) item below.
			PopupMenu pause = popup("pause_menu", .5f,
				asset(button("Resume", "ActionPause", 0f, 0f)),
				asset(button("Main Menu", "ActionLoadMainMenu", 0f, 0f)));
			// The score text starts empty, and TextView draws no GUI text whose text is empty, so
			// it shows only once its text is set.
			GameObject gameOverScore = text("GameOverScore", string.Empty, 0f, 0f).gameObject;
			gameOverScore.AddComponent<GameOverScore>();
			GameObject nameInput = make("TextBoxInput", 0f, 0f, 0f);
			TextBoxInput input = nameInput.AddComponent<TextBoxInput>();
			input.inputName = "leaderboard_name";
			input.guiStyle = new GUIStyle { fontSize = 32 };
			input.width = 300f;
			input.height = 40f;
			// This identifier must equal the string passed to board on the next call, which stores
			// it as the spawner's menuIdentifier.
			popup("game_over", .55f, asset(gameOverScore), asset(nameInput),
				asset(button("Save", "ActionSaveToLeaderboard", 0f, 0f)),
				asset(button("Play Again", "LoadLevel", 0f, 0f)),
				asset(button("Main Menu", "ActionLoadMainMenu", 0f, 0f)));
			board("game_over", out GameObject next);
			button("Pause", "ActionPause", .5f, .04f);
		}

		static void tutorial() {
			// The tutorial builds no popup, so the spawner gets an empty menu identifier; the
			// Score and the Next button that board hands back are given to the Tutorial below.
			Score score = board(string.Empty, out GameObject next);
			Tutorial tutorial = make("Tutorial", .5f, .8f, 20f).AddComponent<Tutorial>();
			GUITexture paper = texture("paper", "paper", 0f, 0f, 0f, 0f);
			// texture gave it a zero pixel inset, so this scale alone sets its drawn size: on the
			// host's 768 by 1024 screen, .9 by .25 comes to about 691 by 256 pixels.
			paper.transform.localScale = new Vector3(.9f, .25f, 1f);
			tutorial.paperPrefab = asset(paper.gameObject).GetComponent<GUITexture>();
			tutorial.inkPrefab = asset(text("ink", string.Empty, 0f, 0f).gameObject).GetComponent<GUIText>();
			tutorial.lineCharacterLength = 40;
			tutorial.score = score;
			tutorial.nextRowButton = next;
			mainMenuButton(.5f, .04f);
		}

		/// <summary>
		/// The camera, background, board, gem maker, line spawner, score, "Next" and countdown, and the
		/// sound effects and ads of a game; the spawner's game over toggles the named popup.
		/// </summary>
		static Score board(string gameOverMenu, out GameObject next) {
			camera();
			GameObject backgroundObject = make("Background", 0f, 0f, 5f);
			backgroundObject.AddComponent<SpriteRenderer>().sprite = new Sprite("background", new Vector2(8f, 10f));
			Background background = backgroundObject.AddComponent<Background>();

			GameObject boardObject = make("GameBoard", 0f, 0f, 0f);
			GameBoard board = boardObject.AddComponent<GameBoard>();
			board.effectPlayer = audio(boardObject);
			board.upgradeSound = clip("upgrade");
			board.destroySound = clip("destroy");
			board.cannotJoinSound = clip("cannot join");
			board.background = background;
			board.joinEffect = effect("join effect");
			board.destroyEffect = effect("destroy effect");

			GameObject gem = make("gem", 0f, 0f, 1f);
			gem.AddComponent<SpriteRenderer>();
			gem.AddComponent<BlockIdentifier>();
			gem.AddComponent<BlockDrop>();
			BlockCreator creator = make("BlockCreator", 0f, 0f, 0f).AddComponent<BlockCreator>();
			creator.blockPrefab = asset(gem);
			creator.defaultPosition = new Vector3(0f, 20f, 1f);
			// There is one sprite per power of two, named by its value: power 0 gives "1" and
			// power 13 gives "8192".
			creator.blockImages = new Sprite[14];
			for (int power = 0; power < creator.blockImages.Length; power++) {
				creator.blockImages[power] = new Sprite((1 << power).ToString(), new Vector2(1f, .75f));
			}

			GameObject spawnerObject = make("LineSpawner", 0f, 0f, 0f);
			LineSpawner spawner = spawnerObject.AddComponent<LineSpawner>();
			spawner.menuIdentifier = gameOverMenu;
			spawner.effectPlayer = audio(spawnerObject);
			spawner.dropSound = clip("drop");
			spawner.spawnSound = clip("spawn");
			spawner.gameOverSound = clip("game over");

			GUIText scoreText = text("Score", "Score", .15f, .12f);
			Score score = scoreText.gameObject.AddComponent<Score>();
			scoreText.gameObject.AddComponent<ScoreGetter>();
			// The fifth argument becomes the button's downAction; every other button in these
			// scenes keeps an empty one.
			next = button("Next", "ActionNextLineSpawn", .5f, .13f, "ActionShowPressed");
			// Its scale stays (0, 0, 1), so it is drawn at its 64 by 64 pixel inset, after the GUI
			// textures at z 0.
			GUITexture countdown = texture("CountdownToRow", "countdown", 0f, 0f, 64f, 64f, 1f);
			countdown.gameObject.AddComponent<CountdownToRow>();
			SetGridPosition place = countdown.gameObject.AddComponent<SetGridPosition>();
			place.xGrid = 5f;
			place.yGrid = 10.75f;
			place.zPos = 1f;
			place.screenToWorld = false;

			soundEffectsPlayer();
			make("Advertisement", 0f, 0f, 0f).AddComponent<Advertisement>();
			// The Score is returned so the tutorial can link its Tutorial to it.
			return score;
		}

		/// <summary>
		/// A particle effect that removes itself when done; the board keeps these unused.
		/// </summary>
		static GameObject effect(string name) {
			// asset takes the effect out of Engine.objects, so the object the board keeps is never
			// drawn, updated or sent messages itself.
			GameObject gameObject = make(name, 0f, 0f, 0f);
			gameObject.AddComponent<ParticleSystem>();
			gameObject.AddComponent<DestroyParticleSystem>();
			return asset(gameObject);
		}
	}
}
