// Stand-in for the MiniJSON string extensions shipped with the Prime31 plugins: decoding is handed to System.Text.Json.
using System.Collections;
using System.Text.Json;

public static class MiniJsonExtensions
{
	/// <summary>
	/// Objects become Hashtable, arrays ArrayList, numbers double, plus string, bool and null.
	/// Text that is not a JSON object gives null.
	/// </summary>
	public static Hashtable hashtableFromJson(this string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Decode(doc.RootElement) as Hashtable;
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object Decode(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject())
				table[p.Name] = Decode(p.Value);
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in e.EnumerateArray())
				list.Add(Decode(item));
			return list;
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
			return e.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}
