// Stand-in for the engine's built-in components and services: GUI text and textures, sprites,
// camera, audio (logged, not played), particles, immediate GUI, web requests, preferences and scene
// loading. Nothing is drawn; the host prints a text view of these components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {
	public class GUIText : Behaviour {
		public string text = string.Empty;
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public class Texture2D : Object {
		public int width;
		public int height;
		public byte[] bytes;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}

		public Texture2D(string name) {
			this.name = name;
		}
	}

	public class GUITexture : Behaviour {
		public Color color = new Color(.5f, .5f, .5f, 1f);
		public Rect pixelInset;
		public Texture2D texture;
	}

	public class Sprite : Object {
		/// <summary>
		/// Size in world units.
		/// </summary>
		public Vector2 size;

		public Sprite(string name, Vector2 size) {
			this.name = name;
			this.size = size;
		}
	}

	public class SpriteRenderer : Behaviour {
		public Color color = Color.white;
		public Sprite sprite;
	}

	/// <summary>
	/// Orthographic camera: maps screen pixels to world points and back.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		float aspectRatio = -1f;

		public float aspect {
			get { return aspectRatio > 0f ? aspectRatio : (float) Screen.width / Screen.height; }
			set { aspectRatio = value; }
		}

		public static Camera main {
			get {
				foreach (GameObject gameObject in Engine.objects) {
					Camera camera = gameObject.GetComponent<Camera>();
					if (camera != null && gameObject.activeInHierarchy) {
						return camera;
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 point) {
			Vector3 origin = transform.position;
			return new Vector3(origin.x + (point.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
				origin.y + (point.y / Screen.height * 2f - 1f) * orthographicSize, origin.z + point.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 point) {
			Vector3 origin = transform.position;
			return new Vector3(((point.x - origin.x) / (orthographicSize * aspect) + 1f) / 2f,
				((point.y - origin.y) / orthographicSize + 1f) / 2f, point.z - origin.z);
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	/// <summary>
	/// Plays nothing: each call logs the clip's name and the volume.
	/// </summary>
	public class AudioSource : Behaviour {
		public float volume = 1f;
		public float pitch = 1f;
		public AudioClip clip;
		public bool playOnAwake;

		string clipName(AudioClip played) {
			return played == null ? "(no clip)" : played.name;
		}

		public void Play() {
			Debug.Log("sound: play " + clipName(clip) + " at volume " + volume);
		}

		public void Pause() {
			Debug.Log("sound: pause " + clipName(clip) + " at volume " + volume);
		}

		public void Stop() {
			Debug.Log("sound: stop " + clipName(clip) + " at volume " + volume);
		}

		public void PlayOneShot(AudioClip played, float volumeScale) {
			Debug.Log("sound: " + clipName(played) + " at volume " + volumeScale * volume);
		}
	}

	public class ParticleSystem : Component {
		public float duration = 1f;
		internal float bornAt;

		public bool IsAlive() {
			return Engine.time - bornAt < duration;
		}
	}

	/// <summary>
	/// A started coroutine: a coroutine that yields it waits until it has ended.
	/// </summary>
	public class Coroutine {
		internal Engine.Routine routine;
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class GUIStyle {
		public int fontSize;
	}

	/// <summary>
	/// Immediate-mode GUI: a text field returns the text the host typed into it, else the text it was
	/// given. The fields drawn this frame are kept for the host's text view.
	/// </summary>
	public static class GUI {
		public static string typedText;
		public static readonly List<(Rect rect, string text)> textFields = new List<(Rect, string)>();

		internal static void beginFrame() {
			textFields.Clear();
		}

		public static string TextField(Rect position, string text, GUIStyle style) {
			if (typedText != null) {
				text = typedText;
				typedText = null;
			}
			textFields.Add((position, text));
			return text;
		}
	}

	/// <summary>
	/// A real HTTP GET in the background. URL_MAP ("from=to;from=to") replaces a leading "from" of
	/// the URL with "to".
	/// </summary>
	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<HttpResponseMessage> request;
		readonly string url;
		byte[] body;
		string failure;

		public WWW(string url) {
			foreach (string mapping in (Environment.GetEnvironmentVariable("URL_MAP") ?? string.Empty).Split(';')) {
				int separator = mapping.IndexOf('=');
				if (separator > 0 && url.StartsWith(mapping.Substring(0, separator))) {
					url = mapping.Substring(separator + 1) + url.Substring(separator);
					break;
				}
			}
			this.url = url;
			request = client.GetAsync(url);
		}

		internal void waitForResponse() {
			try {
				request.Wait(10000);
			} catch (AggregateException) {
			}
		}

		public bool isDone { get { return request.IsCompleted && (body != null || failure != null || read()); } }

		bool read() {
			if (request.IsFaulted || request.IsCanceled) {
				failure = request.Exception?.GetBaseException().Message ?? "request cancelled";
			} else if (!request.Result.IsSuccessStatusCode) {
				failure = (int) request.Result.StatusCode + " " + request.Result.ReasonPhrase;
			} else {
				body = request.Result.Content.ReadAsByteArrayAsync().Result;
			}
			return true;
		}

		public string error { get { return isDone ? failure : null; } }
		public string text { get { return isDone && body != null ? System.Text.Encoding.UTF8.GetString(body) : string.Empty; } }

		/// <summary>
		/// The texture takes the image's bytes, its size (from a PNG header) and the image's file name.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D texture) {
			if (!isDone || body == null) {
				return;
			}
			texture.bytes = body;
			if (body.Length >= 24) {
				texture.width = (body[16] << 24) | (body[17] << 16) | (body[18] << 8) | body[19];
				texture.height = (body[20] << 24) | (body[21] << 16) | (body[22] << 8) | body[23];
			}
			texture.name = Path.GetFileName(new Uri(url).AbsolutePath);
		}
	}

	/// <summary>
	/// Keeps ints, floats and strings; Save writes them to the file named by PREFS_FILE (a file in
	/// the home folder when unset).
	/// </summary>
	public static class PlayerPrefs {
		class Store {
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static string path {
			get {
				return Environment.GetEnvironmentVariable("PREFS_FILE")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gem-game-prefs.json");
			}
		}

		static Store data {
			get {
				if (store == null) {
					store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
				}
				return store;
			}
		}

		internal static void reload() {
			store = null;
		}

		public static int GetInt(string key, int defaultValue) {
			return data.ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue) {
			return data.floats.TryGetValue(key, out float value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue) {
			return data.strings.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			data.ints[key] = value;
		}

		public static void SetFloat(string key, float value) {
			data.floats[key] = value;
		}

		public static void SetString(string key, string value) {
			data.strings[key] = value;
		}

		public static void Save() {
			File.WriteAllText(path, JsonSerializer.Serialize(data));
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void LoadScene(string sceneName) {
			Engine.requestLoad(sceneName);
		}
	}
}
