// Stand-in for the SimpleJSON parser: a read-only view of parsed JSON, where a missing key or index
// gives a missing node (string null, Count 0) instead of an error.
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace SimpleJSON {
	public class JSONNode {
		readonly JsonElement element;
		readonly bool present;

		JSONNode (JsonElement element, bool present) {
			this.element = element;
			this.present = present;
		}

		static readonly JSONNode missing = new JSONNode(default(JsonElement), false);

		/// <summary>
		/// Text that is not JSON is logged and gives a missing node.
		/// </summary>
		public static JSONNode Parse (string aJSON) {
			try {
				using (JsonDocument document = JsonDocument.Parse(aJSON ?? string.Empty)) {
					return new JSONNode(document.RootElement.Clone(), true);
				}
			} catch (JsonException exception) {
				Debug.Log("JSON: cannot parse: " + exception.Message);
				return missing;
			}
		}

		/// <summary>
		/// Items of an array or members of an object; 0 for anything else.
		/// </summary>
		public int Count {
			get {
				if (present && element.ValueKind == JsonValueKind.Array) {
					return element.GetArrayLength();
				}
				return present && element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0;
			}
		}

		/// <summary>
		/// The index-th item of an array.
		/// </summary>
		public JSONNode this[int index] {
			get {
				if (present && element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength()) {
					return new JSONNode(element[index], true);
				}
				return missing;
			}
		}

		public JSONNode this[string key] {
			get {
				if (present && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement value)) {
					return new JSONNode(value, true);
				}
				return missing;
			}
		}

		/// <summary>
		/// A string's text; a number, true or false as written; an object or array as its JSON; null
		/// for null or a missing node.
		/// </summary>
		public static implicit operator string (JSONNode node) {
			if (ReferenceEquals(node, null) || !node.present || node.element.ValueKind == JsonValueKind.Null) {
				return null;
			}
			if (node.element.ValueKind == JsonValueKind.String) {
				return node.element.GetString();
			}
			return node.element.GetRawText();
		}
	}
}
