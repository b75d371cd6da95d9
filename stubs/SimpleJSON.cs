// Stand-in for the SimpleJSON parser, handing on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement element;
		internal JSONNode (JsonElement element) { this.element = element; }

		/// <summary>
		/// A missing key throws here, whereas SimpleJSON returns a placeholder node.
		/// </summary>
		public JSONNode this [string key] => new JSONNode (element.GetProperty (key));
		public JSONNode this [int index] => new JSONNode (element [index]);
		public int Count => element.ValueKind == JsonValueKind.Array ? element.GetArrayLength () : 0;

		public static implicit operator string (JSONNode node) =>
			node.element.ValueKind == JsonValueKind.String ? node.element.GetString () : node.element.GetRawText ();
	}

	public static class JSON
	{
		public static JSONNode Parse (string text) => new JSONNode (JsonDocument.Parse (text).RootElement);
	}
}
