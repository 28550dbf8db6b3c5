// The scene builders: each creates its scene's objects and components, with blank placeholder art
// and sounds named after what they show, and sets their public fields as the scripts expect.
using UnityEngine;

namespace Host {
	public static partial class Scenes {
		/// <summary>
		/// These names are the ones loadScene and requestLoad take; loading a name with no builder
		/// is only logged.
		/// </summary>
		public static void register() {
			Engine.registerScene("mainmenu", mainMenu);
			Engine.registerScene("level", level);
			Engine.registerScene("tutorial", tutorial);
			Engine.registerScene("leaderboard", leaderboard);
			Engine.registerScene("other_games", otherGames);
		}

		static GameObject make(string name, float x, float y, float z) {
			GameObject gameObject = new GameObject(name);
			gameObject.transform.position = new Vector3(x, y, z);
			return gameObject;
		}

		/// <summary>
		/// Clears live on the object and all its children and takes them out of Engine.objects, so
		/// they are neither drawn nor sent messages.
		/// </summary>
		static GameObject asset(GameObject gameObject) {
			return Engine.makeAsset(gameObject);
		}

		/// <summary>
		/// Texts default to z 1, in front of z 0 textures, because TextView draws GUI items in
		/// order of z.
		/// </summary>
		static GUIText text(string name, string content, float x, float y, float z = 1f) {
			GUIText guiText = make(name, x, y, z).AddComponent<GUIText>();
			guiText.text = content;
			guiText.fontSize = 32;
			return guiText;
		}

		static GUITexture texture(string name, string art, float x, float y, float width, float height, float z = 0f) {
			GUITexture guiTexture = make(name, x, y, z).AddComponent<GUITexture>();
			guiTexture.texture = new Texture2D(art);
			// The inset is centred on the position: 280 by 56 gives (-140, -28, 280, 56).
			guiTexture.pixelInset = new Rect(-width / 2f, -height / 2f, width, height);
			// With scale 0 the drawn size is the pixel inset alone, since TextView adds scale
			// times screen size to the inset.
			guiTexture.transform.localScale = new Vector3(0f, 0f, 1f);
			return guiTexture;
		}

		/// <summary>
		/// A GUI texture with Button, scaled (0, 0, 1), and a "ButtonLabel" child; the empty
		/// "MenuButtonLabel" child is the one ButtonFactory lifts in z.
		/// </summary>
		static GameObject button(string label, string action, float x, float y, string downAction = "") {
			// The button texture is at z 1 and its label at z 2, so the label is drawn after it;
			// TextView also drops the texture's name while an active child has a GUI text, leaving
			// just the label.
			GameObject gameObject = texture(label + " button", "button", x, y, 280f, 56f, 1f).gameObject;
			Button button = gameObject.AddComponent<Button>();
			button.action = action;
			button.downAction = downAction;
			GUIText labelText = text("ButtonLabel", label, x, y, 2f);
			labelText.gameObject.AddComponent<ButtonLabel>();
			labelText.transform.parent = gameObject.transform;
			new GameObject("MenuButtonLabel").transform.parent = gameObject.transform;
			return gameObject;
		}

		static GameObject mainMenuButton(float x, float y) {
			return button("Main Menu", "ActionLoadMainMenu", x, y);
		}

		static AudioSource audio(GameObject gameObject) {
			return gameObject.AddComponent<AudioSource>();
		}

		static AudioClip clip(string name) {
			return new AudioClip(name);
		}

		static void camera() {
			GameObject gameObject = make("Camera", 0f, 0f, -10f);
			gameObject.AddComponent<Camera>();
			gameObject.AddComponent<CameraCustomisation>();
		}

		static void soundEffectsPlayer() {
			GameObject gameObject = make("SoundEffectsPlayer", 0f, 0f, 0f);
			audio(gameObject);
			gameObject.AddComponent<SoundEffectsPlayer>().buttonPress = clip("button press");
			gameObject.AddComponent<SoundEffectsControl>();
		}

		/// <summary>
		/// A popup's panel is its own GUI texture, moved off screen while the popup is hidden.
		/// </summary>
		static PopupMenu popup(string identifier, float y, params GameObject[] items) {
			// z 10 puts the panel after every other GUI item built here, and TextView blanks the
			// cells of an opaque GUI texture, so the panel hides what is under it.
			GUITexture panel = texture(identifier, "panel", .5f, y, 0f, 0f, 10f);
			// Height grows with the item count, .1 per item plus .06, so two items give .26 and
			// five give .56 of the screen height.
			panel.transform.localScale = new Vector3(.8f, items.Length * .1f + .06f, 1f);
			PopupMenu menu = panel.gameObject.AddComponent<PopupMenu>();
			menu.menuIdentifier = identifier;
			menu.menuItemPrefabs = items;
			return menu;
		}

		static void mainMenu() {
			camera();
			GameObject music = make("Music", 0f, 0f, 0f);
			AudioSource musicSource = audio(music);
			musicSource.clip = clip("music");
			// loadScene starts play-on-awake sources only after every script built in the scene
			// has woken.
			musicSource.playOnAwake = true;
			music.AddComponent<Music>();
			soundEffectsPlayer();
			make("Advertisement", 0f, 0f, 0f).AddComponent<Advertisement>();
			make("ExternalGameService", 0f, 0f, 0f).AddComponent<ExternalGameService>();

			GUITexture bestGem = texture("DisplayBestGemMade", "gem", .5f, .9f, 96f, 96f);
			Texture2D[] gems = new Texture2D[14];
			for (int power = 0; power < gems.Length; power++) {
				// These textures are named "best gem 1" to "best gem 8192", one per power of two,
				// the same count as the board's 14 gem sprites.
				gems[power] = new Texture2D("best gem " + (1 << power));
			}
			bestGem.gameObject.AddComponent<DisplayBestGemMade>().blockImages = gems;
			bestGem.gameObject.AddComponent<HorizontalOffset>();

			Menu menu = make("Menu", .5f, .5f, 0f).AddComponent<Menu>();
			menu.gameObject.AddComponent<MenuBuilder>();
			menu.menuItemPrefabs = new GameObject[] {
				asset(button("Play", "LoadLevel", 0f, 0f)),
				asset(button("Tutorial", "ActionLoadTutorial", 0f, 0f)),
				asset(button("Leaderboard", "ActionLoadLeaderboard", 0f, 0f)),
				asset(button("Other Games", "ActionLoadOtherGames", 0f, 0f)),
				asset(button("Difficulty", "ActionChangeDifficulty", 0f, 0f)),
				asset(button("Sound", "ActionShowSoundOptions", 0f, 0f))
			};
			// Close carries the same action as the main menu's Sound button.
			popup("sound_menu", .5f,
				asset(slider("music", "Music volume", "ActionSetMusicVolume")),
				asset(slider("sound_effects", "Sounds volume", "ActionSetSoundEffectsVolume")),
				asset(button("Music", "ActionToggleMusic", 0f, 0f)),
				asset(button("Sounds", "ActionToggleSoundEffects", 0f, 0f)),
				asset(button("Close", "ActionShowSoundOptions", 0f, 0f)));

			// The platform comes from Player's --platform argument and is LinuxPlayer by default.
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				make("FacebookLoader", 0f, 0f, 0f).AddComponent<Facebook.IOSFacebookLoader>();
			}
		}

		/// <summary>
		/// A slider's handle, with its track and title prefabs and the action that keeps its volume.
		/// </summary>
		static GameObject slider(string name, string title, string action) {
			GUITexture handle = texture(name, "handle", 0f, 0f, 16f, 40f, 1f);
			SliderInput slider = handle.gameObject.AddComponent<SliderInput>();
			slider.name = name;
			slider.backgroundPrefab = asset(texture(name + " track", "track", 0f, 0f, 320f, 8f).gameObject);
			slider.titlePrefab = asset(text(name + " title", title, 0f, 0f).gameObject);
			// The action string names a component type, which is added to the handle.
			handle.gameObject.AddComponent(action);
			return handle.gameObject;
		}
	}
}
