// Stand-in for SimpleJSON, which no registry serves: the members the game's scripts call, with the
// parsing handed on to System.Text.Json. A missing key gives a node that compares equal to null.
using System.Collections;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON {
	public static class JSON {
		public static JSONNode Parse(string aJSON) { return JSONNode.Wrap(JsonDocument.Parse(aJSON).RootElement.Clone()); }
	}

	public class JSONNode {
		protected JsonElement element;

		internal static JSONNode Wrap(JsonElement element) {
			JSONNode node = element.ValueKind == JsonValueKind.Array ? new JSONArray() : new JSONNode();
			node.element = element;
			return node;
		}

		public JSONNode this[string aKey] {
			get {
				JsonElement found;
				return Wrap(element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out found) ? found : default(JsonElement));
			}
		}

		public JSONNode this[int aIndex] {
			get { return Wrap(aIndex >= 0 && aIndex < Count && element.ValueKind == JsonValueKind.Array ? element[aIndex] : default(JsonElement)); }
		}

		public int Count {
			get {
				if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
				int count = 0;
				if (element.ValueKind == JsonValueKind.Object) foreach (JsonProperty property in element.EnumerateObject()) count++;
				return count;
			}
		}

		bool IsMissing { get { return element.ValueKind == JsonValueKind.Undefined || element.ValueKind == JsonValueKind.Null; } }

		public string Value { get { return element.ValueKind == JsonValueKind.String ? element.GetString() : IsMissing ? "" : element.GetRawText(); } }
		public float AsFloat { get { float value; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0; } }
		public long AsLong { get { long value; return long.TryParse(Value, out value) ? value : (long)AsFloat; } }
		public int AsInt { get { return (int)AsLong; } }

		/// <summary>
		/// A missing key converts to an empty string here, as only a real null reference gives
		/// null; in SimpleJSON it converts to null.
		/// </summary>
		public static implicit operator string(JSONNode d) { return ReferenceEquals(d, null) ? null : d.Value; }

		public static bool operator ==(JSONNode a, object b) {
			if (b == null) return ReferenceEquals(a, null) || a.IsMissing;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return this == obj; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return IsMissing ? "" : element.GetRawText(); }
	}

	public class JSONArray : JSONNode, IEnumerable {
		public IEnumerator GetEnumerator() {
			foreach (JsonElement item in element.EnumerateArray()) yield return Wrap(item);
		}
	}
}
