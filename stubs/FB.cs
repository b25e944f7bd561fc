// Stand-in for the Facebook SDK's FB: one local profile (ProfileId/ProfileName) that a login signs in, friends the host fills.
// As the SDK keeps its login on the device and restores it in Init, a later start in the same data folder with the same profile is logged in.
using System;
using System.Collections.Generic;
using System.IO;

public class FBResult
{
	public string Error;
	public bool Cancelled;
	public Dictionary<string, object> ResultDictionary;
	public UnityEngine.Texture2D Texture;
}

public static class FB
{
	public static string ProfileId = "", ProfileName = "";
	public static List<KeyValuePair<string, string>> Friends = new List<KeyValuePair<string, string>>();
	public static int Shares, Invites;

	private static string Login => Path.Combine(UnityEngine.Application.persistentDataPath, "fb-login.txt");

	public static bool IsLoggedIn { get; private set; }

	public static void Init(Action onInitComplete)
	{
		if (ProfileId != "" && File.Exists(Login) && File.ReadAllText(Login) == ProfileId) IsLoggedIn = true;
		onInitComplete();
	}

	public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<FBResult> callback)
	{
		var result = new FBResult();
		if (string.IsNullOrEmpty(ProfileId))
			result.Error = "login failed";
		else
		{
			IsLoggedIn = true;
			File.WriteAllText(Login, ProfileId);
		}
		callback(result);
	}

	public static void API(string query, Action<FBResult> callback)
	{
		var result = new FBResult();
		string path = query.Split('?')[0].TrimEnd('/');
		if (!IsLoggedIn)
			result.Error = "not logged in";
		else if (path == "/me" || path == "me")
			result.ResultDictionary = new Dictionary<string, object> { { "id", ProfileId }, { "name", ProfileName } };
		else if (path == "/me/friends" || path == "me/friends")
		{
			var data = new List<object>();
			foreach (var f in Friends) data.Add(new Dictionary<string, object> { { "id", f.Key }, { "name", f.Value } });
			result.ResultDictionary = new Dictionary<string, object> { { "data", data } };
		}
		else if (path.EndsWith("/picture"))
			result.Texture = new UnityEngine.Texture2D(1, 1);
		else
			result.Error = "unknown query " + query;
		callback(result);
	}

	public static void ShareLink(Uri contentURL, Action<FBResult> callback)
	{
		var result = new FBResult();
		if (IsLoggedIn) Shares++; else result.Error = "not logged in";
		callback(result);
	}

	public static void AppRequest(string message, Action<FBResult> callback)
	{
		var result = new FBResult();
		if (IsLoggedIn) Invites++; else result.Error = "not logged in";
		callback(result);
	}
}
