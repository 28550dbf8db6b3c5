// The host's text view of the screen: sprites, GUI textures, GUI texts and text fields placed by
// screen position on a grid of characters, and the hit test that pointer commands use.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Host {
	public class TextView {
		/// <summary>
		/// On the host's 768 by 1024 screen, a cell is 16 pixels wide and 32 high.
		/// </summary>
		public const int columns = 48;
		public const int lines = 32;

		class Drawable {
			public GameObject gameObject;
			public float left, bottom, width, height;
			public string[] text;
			public bool opaque;
			public bool labelOnTop;
			public int firstColumn, lastColumn, firstLine, lastLine;
		}

		static float columnWidth { get { return Screen.width / (float) columns; } }
		static float lineHeight { get { return Screen.height / (float) lines; } }

		public static Vector3 cellCentre(int column, int line) {
			return new Vector3((column + .5f) * columnWidth, Screen.height - (line + .5f) * lineHeight, 0f);
		}

		/// <summary>
		/// Viewport and GUI positions are fractions of the screen, and 1 itself counts as off
		/// screen.
		/// </summary>
		static bool onScreen(float x, float y) {
			return x >= 0f && x < 1f && y >= 0f && y < 1f;
		}

		/// <summary>
		/// What is drawn, back to front: sprites (farthest first), then GUI textures and texts by z,
		/// then the text fields drawn this frame.
		/// </summary>
		List<Drawable> collect() {
			List<(float z, Drawable drawable)> world = new List<(float, Drawable)>();
			List<(float z, Drawable drawable)> gui = new List<(float, Drawable)>();
			Camera camera = Camera.main;
			foreach (GameObject gameObject in Engine.objects) {
				if (!gameObject.activeInHierarchy) {
					continue;
				}
				Vector3 position = gameObject.transform.position;
				Vector3 scale = gameObject.transform.lossyScale;
				SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
				// A sprite needs a camera to place it; a fully transparent sprite, or a renderer
				// with no sprite, is not drawn.
				if (sprite != null && sprite.enabled && sprite.sprite != null && camera != null && sprite.color.a > 0f) {
					Vector3 viewport = camera.WorldToViewportPoint(position);
					if (onScreen(viewport.x, viewport.y)) {
						// The camera shows 2 * orthographicSize world units high and that times
						// aspect wide, so a sprite's world size over those gives its share of the
						// screen.
						float width = sprite.sprite.size.x * Math.Abs(scale.x) / (2f * camera.orthographicSize * camera.aspect) * Screen.width;
						float height = sprite.sprite.size.y * Math.Abs(scale.y) / (2f * camera.orthographicSize) * Screen.height;
						Color color = sprite.color;
						// A star marks a sprite tinted away from white.
						string name = sprite.sprite.name + (color.r < 1f || color.g < 1f || color.b < 1f ? "*" : string.Empty);
						world.Add((position.z, box(gameObject, viewport.x * Screen.width - width / 2f, viewport.y * Screen.height - height / 2f,
							width, height, name, false, true)));
					}
				}
				// GUI textures and texts use their transform position as screen fractions, so an
				// object outside 0 to 1 draws neither.
				if (!onScreen(position.x, position.y)) {
					continue;
				}
				GUITexture texture = gameObject.GetComponent<GUITexture>();
				if (texture != null && texture.enabled) {
					Rect inset = texture.pixelInset;
					// A button scaled 0 with a 280 pixel inset is 280 pixels wide, which is 17.5
					// columns.
					float width = scale.x * Screen.width + inset.width;
					float height = scale.y * Screen.height + inset.height;
					// The texture gets no name when text is drawn over it; otherwise it takes the
					// texture's name, or the object's name when the texture has none.
					string name = showsText(gameObject) ? null
						: texture.texture != null && texture.texture.name != string.Empty ? texture.texture.name : gameObject.name;
					gui.Add((position.z, box(gameObject, position.x * Screen.width - scale.x * Screen.width / 2f + inset.x,
						position.y * Screen.height - scale.y * Screen.height / 2f + inset.y, width, height, name, true, false)));
				}
				GUIText guiText = gameObject.GetComponent<GUIText>();
				if (guiText != null && guiText.enabled && guiText.text != string.Empty) {
					// The .001 makes a text draw after a texture that shares its z.
					gui.Add((position.z + .001f, text(gameObject, position.x * Screen.width + guiText.pixelOffset.x,
						position.y * Screen.height + guiText.pixelOffset.y, guiText.text.Split('\n'))));
				}
			}
			// Of two gems at one depth, the lower is in front: its number is printed on the line it
			// shares with the box above, so that line must hit it.
			world.Sort((a, b) => a.z != b.z ? b.z.CompareTo(a.z) : b.drawable.bottom.CompareTo(a.drawable.bottom));
			// z is sorted ascending, so a larger z is drawn later and so in front; hit and find
			// search from the end.
			gui.Sort((a, b) => a.z.CompareTo(b.z));
			List<Drawable> drawn = new List<Drawable>();
			world.ForEach(entry => drawn.Add(entry.drawable));
			gui.ForEach(entry => drawn.Add(entry.drawable));
			foreach ((Rect rect, string fieldText) in GUI.textFields) {
				// GUI rectangles count y down from the top, and this turns that into the bottom-up
				// y used by the other boxes.
				drawn.Add(box(null, rect.x, Screen.height - rect.y - rect.height, rect.width, rect.height, "[" + fieldText + "]", true, false));
			}
			return drawn;
		}

		static bool showsText(GameObject gameObject) {
			if (gameObject.GetComponent<GUIText>() != null) {
				return true;
			}
			foreach (Transform child in gameObject.transform) {
				if (child.GetComponent<GUIText>() != null && child.gameObject.activeSelf) {
					return true;
				}
			}
			return false;
		}

		static Drawable box(GameObject gameObject, float left, float bottom, float width, float height, string label, bool opaque, bool labelOnTop) {
			// Floor and ceiling take every cell the box touches: left 244 and width 280 give
			// columns 15 (244 / 16 = 15.25) to 32 (524 / 16 = 32.75, rounded up to 33, less 1).
			Drawable drawable = new Drawable {
				gameObject = gameObject, left = left, bottom = bottom, width = width, height = height,
				text = label == null ? new string[0] : new[] { label }, opaque = opaque, labelOnTop = labelOnTop,
				firstColumn = (int) Math.Floor(left / columnWidth), lastColumn = (int) Math.Ceiling((left + width) / columnWidth) - 1,
				firstLine = (int) Math.Floor((Screen.height - bottom - height) / lineHeight),
				lastLine = (int) Math.Ceiling((Screen.height - bottom) / lineHeight) - 1
			};
			return drawable;
		}

		static Drawable text(GameObject gameObject, float x, float y, string[] textLines) {
			int longest = 0;
			foreach (string line in textLines) {
				longest = Math.Max(longest, line.Length);
			}
			// The block is centred on the point, with half the lines above it and half the longest
			// line to its left; "Play" at x 384 starts at column 24 - 2 = 22.
			int firstLine = (int) Math.Floor((Screen.height - y) / lineHeight) - textLines.Length / 2;
			int firstColumn = (int) Math.Floor(x / columnWidth) - longest / 2;
			return new Drawable {
				gameObject = gameObject, text = textLines, left = firstColumn * columnWidth,
				bottom = Screen.height - (firstLine + textLines.Length) * lineHeight, width = longest * columnWidth,
				height = textLines.Length * lineHeight, firstColumn = firstColumn, lastColumn = firstColumn + longest - 1,
				firstLine = firstLine, lastLine = firstLine + textLines.Length - 1
			};
		}

		public string render() {
			char[,] grid = new char[lines, columns];
			for (int line = 0; line < lines; line++) {
				for (int column = 0; column < columns; column++) {
					grid[line, column] = ' ';
				}
			}
			foreach (Drawable drawable in collect()) {
				// An opaque box wipes what earlier, farther items wrote in its cells before
				// printing its own label.
				if (drawable.opaque) {
					for (int line = Math.Max(0, drawable.firstLine); line <= Math.Min(lines - 1, drawable.lastLine); line++) {
						for (int column = Math.Max(0, drawable.firstColumn); column <= Math.Min(columns - 1, drawable.lastColumn); column++) {
							grid[line, column] = ' ';
						}
					}
				}
				int centreColumn = (drawable.firstColumn + drawable.lastColumn + 1) / 2;
				// Several lines start at the top; a single line goes on the top line for a
				// one-line box or a sprite, and on the middle line otherwise.
				int firstLine = drawable.text.Length > 1 || drawable.firstLine == drawable.lastLine ? drawable.firstLine
					: drawable.labelOnTop ? Math.Max(0, drawable.firstLine) : (drawable.firstLine + drawable.lastLine) / 2;
				for (int index = 0; index < drawable.text.Length; index++) {
					string line = drawable.text[index];
					// Each line is centred on the box: a 4-letter line in columns 15 to 32 has
					// centre 24 and starts at 22.
					int start = centreColumn - line.Length / 2;
					for (int offset = 0; offset < line.Length; offset++) {
						int row = firstLine + index;
						int column = start + offset;
						// Cells off the grid are dropped, so text that lies partly off screen is
						// cut.
						if (row >= 0 && row < lines && column >= 0 && column < columns) {
							grid[row, column] = line[offset];
						}
					}
				}
			}
			StringBuilder builder = new StringBuilder();
			string border = "+" + new string('-', columns) + "+";
			builder.AppendLine(border);
			for (int line = 0; line < lines; line++) {
				builder.Append('|');
				for (int column = 0; column < columns; column++) {
					builder.Append(grid[line, column]);
				}
				builder.AppendLine("|");
			}
			builder.AppendLine(border);
			return builder.ToString();
		}

		/// <summary>
		/// The frontmost object drawn at the pointer's character cell.
		/// </summary>
		public GameObject hit(Vector3 pointer) {
			int column = (int) Math.Floor(pointer.x / columnWidth);
			int line = (int) Math.Floor((Screen.height - pointer.y) / lineHeight);
			List<Drawable> drawn = collect();
			// collect lists items back to front, so the first match from the end is the frontmost;
			// text fields have no object and are skipped.
			for (int index = drawn.Count - 1; index >= 0; index--) {
				Drawable drawable = drawn[index];
				if (drawable.gameObject != null && column >= drawable.firstColumn && column <= drawable.lastColumn
						&& line >= drawable.firstLine && line <= drawable.lastLine) {
					return drawable.gameObject;
				}
			}
			return null;
		}

		/// <summary>
		/// The frontmost object whose text starts with the given text, else whose drawn name does.
		/// </summary>
		public GameObject find(string text) {
			List<Drawable> drawn = collect();
			// find makes two passes, first GUI texts, then a single drawn label or the object's
			// name; prefix matches are case-sensitive.
			foreach (bool byText in new[] { true, false }) {
				for (int index = drawn.Count - 1; index >= 0; index--) {
					Drawable drawable = drawn[index];
					if (drawable.gameObject == null) {
						continue;
					}
					string[] candidates = byText ? new[] { drawable.gameObject.GetComponent<GUIText>()?.text }
						: new[] { drawable.text.Length == 1 ? drawable.text[0] : null, drawable.gameObject.name };
					foreach (string candidate in candidates) {
						if (!string.IsNullOrEmpty(candidate) && candidate.StartsWith(text, StringComparison.Ordinal)) {
							return drawable.gameObject;
						}
					}
				}
			}
			return null;
		}

		public Vector3 centre(GameObject gameObject) {
			foreach (Drawable drawable in collect()) {
				if (drawable.gameObject == gameObject) {
					return new Vector3(drawable.left + drawable.width / 2f, drawable.bottom + drawable.height / 2f, 0f);
				}
			}
			// For an object that is not drawn, the pointer stays where it was.
			return Input.mousePosition;
		}
	}
}
