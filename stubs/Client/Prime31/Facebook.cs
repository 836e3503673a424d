// Stand-in for Prime31's Facebook plugin (FacebookAndroid, FacebookManager and Facebook.instance).
// Sign-in is not rebuilt: a login opens the session a frame later, and the signed-in account is the
// JSON file named by the FB_ACCOUNT variable, read at each request:
// {"id":"..","name":"..","first_name":"..","friends":[{"id":"..","name":".."},..]}
// (samples in stubs/accounts). Graph answers reach the game a frame later, as JSON text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class FacebookAndroid
{
	public static void init(bool printDebugOutput)
	{
		Debug.Log("[FacebookAndroid] init");
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		Debug.Log("[FacebookAndroid] login with read permissions " + string.Join(",", permissions) + " as " + Environment.GetEnvironmentVariable("FB_ACCOUNT"));
		Engine.Post(FacebookManager.SessionOpened);
	}

	public static void showDialog(string dialogType, Dictionary<string, string> options)
	{
		Debug.Log("[FacebookAndroid] dialog " + dialogType + " " + string.Join(", ", options.Select(o => o.Key + "=" + o.Value)));
	}

	public static void logout()
	{
		Debug.Log("[FacebookAndroid] logout");
	}
}

// The plugin's events: the game hears here when a login has opened the session.
public static class FacebookManager
{
	public static event Action sessionOpenedEvent;

	internal static void SessionOpened()
	{
		if(sessionOpenedEvent != null)
			sessionOpenedEvent();
	}
}

public class Facebook
{
	public static readonly Facebook instance = new Facebook();

	// Answers (error, result): result is the JSON text, error null (the game asks only "me").
	public void graphRequest(string graphPath, Action<string, object> completionHandler)
	{
		Answer(completionHandler, account => new JObject { ["id"] = account["id"], ["name"] = account["name"], ["first_name"] = account["first_name"] });
	}

	// Answers (error, result): result is {"data":[{"id":..,"name":..},..]} as JSON text, error null.
	public void getFriends(Action<string, object> completionHandler)
	{
		Answer(completionHandler, account => new JObject { ["data"] = account["friends"] ?? new JArray() });
	}

	// Reads the account now, answers on the next frame; a missing or unreadable account is the error.
	static void Answer(Action<string, object> completionHandler, Func<JObject, JObject> make)
	{
		string error = null, result = null;
		try
		{
			string path = Environment.GetEnvironmentVariable("FB_ACCOUNT");
			if(string.IsNullOrEmpty(path))
				throw new InvalidOperationException("FB_ACCOUNT names no account file");
			result = make(JObject.Parse(File.ReadAllText(path))).ToString(Newtonsoft.Json.Formatting.None);
		}
		catch(Exception e)
		{
			error = e.Message;
			Debug.LogError("[Facebook] " + error);
		}
		Engine.Post(() => completionHandler(error, result));
	}
}
