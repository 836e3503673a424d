// Test harness: one device of the game in-process (the example's scene on the engine stand-in, the
// engine clock stepped fast), the stand-in server hosted in-process on a loopback port, and a second
// AppWarp user (Peer) played by the test through the server's own HTTP protocol.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Device
{
	public static string Proxy;
	// The in-process stand-in server; a test may stop it and start another on the same port.
	public static WebApplication Server = StartServer();

	static WebApplication StartServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Proxy = "http://127.0.0.1:" + port;
		Environment.SetEnvironmentVariable("http_proxy", Proxy);
		return StandInServer.Start(port);
	}

	// A new device on a fresh server: empty PlayerPrefs (plus the given ones), the account's file,
	// the scene loaded and woken.
	public static void Start(string account = "alice", Dictionary<string, int> prefs = null)
	{
		GC.KeepAlive(Server);
		AppWarpServer.Reset();
		App42Server.Reset();
		ChipServer.Reset();
		string file = Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N") + ".prefs");
		Environment.SetEnvironmentVariable("PLAYER_PREFS", file);
		Environment.SetEnvironmentVariable("FB_ACCOUNT", Path.Combine(Repo, "stubs", "accounts", account + ".json"));
		PlayerPrefs.Reload();
		if(prefs != null)
			foreach(KeyValuePair<string, int> p in prefs)
				PlayerPrefs.SetInt(p.Key, p.Value);
		Engine.Exceptions.Clear();
		Scene.Load();
	}

	// A first-time device that signs in with the login button and waits for its chips.
	public static void SignIn(string account = "alice")
	{
		Start(account);
		Commands.Run("click btnLogin");
		Assert.True(Until(() => Label("lblPlayerChipes") != null && Label("lblPlayerChipes").StartsWith("$ ") && appwarp.Instance.username.Length > 0 && !MultiPlayerController.Instance.popUpLoading.activeSelf));
	}

	// The repository folder (this file's parent's parent, as compiled).
	public static string Repo = Path.GetDirectoryName(Path.GetDirectoryName(Source()));

	static string Source([CallerFilePath] string file = "")
	{
		return file;
	}

	// Runs frames of 50 ms for that much engine time, letting real requests finish in between.
	public static void Run(float seconds)
	{
		for(float t = 0; t < seconds; t += 0.05f)
			Frame();
	}

	// Runs frames until the condition holds (true) or the engine time runs out (false).
	public static bool Until(Func<bool> condition, float seconds = 30)
	{
		for(float t = 0; t < seconds; t += 0.05f)
		{
			if(condition())
				return true;
			Frame();
		}
		return condition();
	}

	static void Frame()
	{
		Engine.Frame(0.05f);
		Thread.Sleep(2);
	}

	// The text of the active label at path, or null.
	public static string Label(string path)
	{
		GameObject go = GameObject.Find(path);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	public static bool Active(string path)
	{
		return GameObject.Find(path) != null;
	}
}

// A second AppWarp user, played over the stand-in server's protocol (see stubs/Server/AppWarpServer.cs).
public class Peer
{
	static readonly HttpClient http = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(Device.Proxy), UseProxy = true });
	public readonly string Name;
	public readonly List<JObject> Events = new List<JObject>();

	public Peer(string name)
	{
		Name = name;
		Assert.Equal(0, (int)Send("connect", new JObject())["result"]);
	}

	public JObject Send(string command, JObject body)
	{
		body["user"] = Name;
		HttpResponseMessage answer = http.PostAsync("http://appwarp.example/" + command, new StringContent(body.ToString(), Encoding.UTF8, "application/json")).Result;
		return JObject.Parse(answer.Content.ReadAsStringAsync().Result);
	}

	// Sits at a seat of a room as the game does: join, subscribe, seat number as custom data.
	public void Sit(string roomId, int seat)
	{
		Assert.Equal(0, (int)Send("joinRoom", new JObject { ["roomId"] = roomId })["result"]);
		Send("subscribeRoom", new JObject { ["roomId"] = roomId });
		Send("setCustomUserData", new JObject { ["name"] = Name, ["data"] = "" + seat });
	}

	public void Chat(JObject message)
	{
		Send("chat", new JObject { ["message"] = message.ToString(Newtonsoft.Json.Formatting.None) });
	}

	// The chat messages received so far (the peer's own included), as JSON objects.
	public List<JObject> Chats()
	{
		foreach(JToken e in Send("poll", new JObject { ["wait"] = 0 })["events"])
			Events.Add((JObject)e);
		List<JObject> chats = new List<JObject>();
		foreach(JObject e in Events)
			if((string)e["type"] == "chat")
				chats.Add(JObject.Parse((string)e["message"]));
		return chats;
	}
}
