// Stand-in for the Facebook SDK and its sign-in and scores service, written from this project's
// scripts: Login signs in the local account that the host names; API answers the profile, picture
// and scores queries from what it was given. Callbacks arrive on a later frame, never inside the call.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }
	public Texture2D Texture { get; private set; }
	public FBResult(string text, string error = null, Texture2D texture = null) { Text = text; Error = error; Texture = texture; }
}

public static class FB
{
	static string nextUser = "Player";
	static string user;
	static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

	/// <summary>Host: the account that the next Login signs in as.</summary>
	public static void SetUser(string name) { nextUser = name; }
	/// <summary>Host: signs out and forgets every stored score.</summary>
	public static void Reset() { user = null; nextUser = "Player"; scores.Clear(); }

	public static bool IsLoggedIn { get { return user != null; } }

	static void Later(Facebook.FacebookDelegate callback, FBResult result)
	{
		if (callback != null) Engine.NextFrame(() => callback(result));
	}

	static string Id(string name) { return ((uint)name.GetHashCode()).ToString(); }

	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity = null)
	{
		if (onInitComplete != null) Engine.NextFrame(() => onInitComplete());
	}

	public static void Login(string scope, Facebook.FacebookDelegate callback = null)
	{
		user = nextUser;
		Later(callback, new FBResult(JsonSerializer.Serialize(new { access_token = Id(user) })));
	}

	public static void Logout() { user = null; }

	public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback, Dictionary<string, string> formData = null)
	{
		if (user == null) { Later(callback, new FBResult("", "not signed in")); return; }
		FBResult result;
		if (query.StartsWith("/me?fields=id,name"))
			result = new FBResult(JsonSerializer.Serialize(new { id = Id(user), name = user }));
		else if (query.Contains("/picture"))
			result = new FBResult("", null, new Texture2D(64, 64));
		else if (query == "/me/scores" && method == Facebook.HttpMethod.POST && formData != null && long.TryParse(formData["score"], out long score))
		{
			scores[user] = score;
			result = new FBResult("true");
		}
		else if (query.StartsWith("/app/scores"))
			result = new FBResult(JsonSerializer.Serialize(new
			{
				data = scores.OrderByDescending(s => s.Value).Select(s => new { score = s.Value, user = new { id = Id(s.Key), name = s.Key } })
			}));
		else result = new FBResult("", "unsupported query: " + query);
		Later(callback, result);
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "")
	{
		Engine.Out.WriteLine("[share] " + linkName + " | " + linkCaption.Replace("\n", " ") + " | " + link);
	}

	public static void AppRequest(string message, string[] to = null, string data = "", string title = "", Facebook.FacebookDelegate callback = null)
	{
		Engine.Out.WriteLine("[invite] " + title + " | " + message);
	}
}
