// Stand-in for the Facebook SDK sample's Util helpers, written from this project's scripts: the
// picture query and the readers of the profile and scores answers.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Util
{
	public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
	{
		return "/" + facebookID + "/picture?width=" + width + "&height=" + height;
	}

	public static Dictionary<string, string> DeserializeJSONProfile(string response)
	{
		return ((Dictionary<string, object>)Read(JsonDocument.Parse(response).RootElement)).ToDictionary(p => p.Key, p => p.Value + "");
	}

	/// <summary>Each entry a Dictionary with "score" (a long) and "user" (a Dictionary with id and name).</summary>
	public static List<object> DeserializeScores(string response)
	{
		var root = (Dictionary<string, object>)Read(JsonDocument.Parse(response).RootElement);
		return root.TryGetValue("data", out var data) ? (List<object>)data : new List<object>();
	}

	static object Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value));
			case JsonValueKind.Array: return e.EnumerateArray().Select(Read).ToList();
			case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
