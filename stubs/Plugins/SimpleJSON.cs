// Stand-in for the SimpleJSON library (not served): the reading FacebookMgrScript does, parsed with System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			return JSONNode.Wrap(JsonDocument.Parse(text).RootElement);
		}
	}

	public class JSONNode
	{
		internal JsonElement element;

		internal static JSONNode Wrap(JsonElement e)
		{
			JSONNode node = e.ValueKind == JsonValueKind.Array ? new JSONArray() : new JSONNode();
			node.element = e;
			return node;
		}

		// A missing key or index gives an empty node (Value "", Count 0), as SimpleJSON does.
		public JSONNode this[string key]
		{
			get
			{
				JsonElement e;
				if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out e)) return Wrap(e);
				return new JSONNode();
			}
		}

		public JSONNode this[int index]
		{
			get
			{
				if (index >= 0 && index < Count && element.ValueKind == JsonValueKind.Array) return Wrap(element[index]);
				return new JSONNode();
			}
		}

		public string Value
		{
			get
			{
				switch (element.ValueKind)
				{
					case JsonValueKind.String: return element.GetString();
					case JsonValueKind.Number:
					case JsonValueKind.True:
					case JsonValueKind.False: return element.GetRawText();
					default: return "";
				}
			}
		}

		public double AsDouble
		{
			get
			{
				double d;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
			}
		}

		public JSONArray AsArray
		{
			get { return this as JSONArray; }
		}

		/// <summary>
		/// Here an object counts 0; SimpleJSON's Count gives an object's number of keys.
		/// </summary>
		public int Count
		{
			get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0; }
		}
	}

	public class JSONArray : JSONNode { }
}
