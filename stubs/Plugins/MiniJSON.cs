// Stand-in for MiniJSON (Json.Deserialize): hands the parsing on to System.Text.Json and returns what
// MiniJSON returns: Dictionary<string, object>, List<object>, string, long, double, bool or null.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument d = JsonDocument.Parse(json)) return Convert(d.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
