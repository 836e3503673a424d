// Stand-in for ShepHertz App42's cloud (host app42.example): the scoreboard, JSON storage and push
// services the game uses, in memory. Its own small protocol, which the App42 client stand-in speaks:
// every request is a POST of a JSON object to the path below (except the GET for tests), every answer
// is JSON.
//
// Scoreboard; each answers a game: {"game":G,"scores":[{"scoreId":ID,"userName":U,"value":V,"createdOn":T},..]}
//   /game/score/save                {"game":G,"user":U,"score":V}  a new score (new id) for U
//   /game/score/byUser              {"game":G,"user":U}            U's scores, oldest first; 404 when U has none
//   /game/score/topRankingsByGroup  {"game":G,"users":[U,..]}      the top score of each given user that has
//                                                                  one, high to low (empty list when none)
//   /game/score/edit                {"scoreId":ID,"score":V}       sets that score's value; 400 when the id is unknown
// Storage; documents are JSON text kept per db and collection:
//   /storage/insert                 {"db":D,"collection":C,"json":TEXT}       answers the new document
//   /storage/findByKeyValue         {"db":D,"collection":C,"key":K,"value":V} documents whose top-level K equals V
//                                                                             (compared as text; may be empty)
//   /storage/delete                 {"db":D,"collection":C,"docId":ID}        answers {"success":true}; 404 when unknown
//   documents are answered as {"db":D,"collection":C,"documents":[{"docId":ID,"json":TEXT},..]}
// Push; device tokens and messages kept per user, each answers {"success":true}:
//   /push/storeDeviceToken          {"user":U,"token":T,"deviceType":"ANDROID"}
//   /push/deleteDeviceToken         {"user":U,"token":T}                      404 when U has no such token
//   /push/sendToUser                {"user":U,"message":M}                    kept for U
//   /push/sendToAll                 {"message":M}                             kept for every user with a device token
//   GET /push/user?user=U           (for tests) {"user":U,"deviceTokens":[{"token":T,"deviceType":DT},..],"messages":[M,..]}
// Errors: status 400 or 404 with {"error":{"httpErrorCode":N,"details":TEXT}}; the client turns 404 into
// App42NotFoundException and anything else into App42Exception.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

public static class App42Server
{
	class ScoreEntry
	{
		public string id, game, user;
		public double value;
		public DateTime createdOn;
	}

	class DeviceToken
	{
		public string token, deviceType;
	}

	class ErrorAnswer : Exception
	{
		public readonly int status;
		public ErrorAnswer(int status, string details) : base(details) { this.status = status; }
	}

	static readonly object gate = new object();
	static readonly List<ScoreEntry> scores = new List<ScoreEntry>();
	// "db/collection" → docId → JSON text, in insertion order.
	static readonly Dictionary<string, List<KeyValuePair<string, string>>> documents = new Dictionary<string, List<KeyValuePair<string, string>>>();
	static readonly Dictionary<string, List<DeviceToken>> deviceTokens = new Dictionary<string, List<DeviceToken>>();
	static readonly Dictionary<string, List<string>> messages = new Dictionary<string, List<string>>();

	// Forgets everything (for tests that host the server in-process).
	public static void Reset()
	{
		lock(gate)
		{
			scores.Clear();
			documents.Clear();
			deviceTokens.Clear();
			messages.Clear();
		}
	}

	public static async Task Handle(HttpContext ctx)
	{
		JObject answer;
		int status = 200;
		try
		{
			JObject body = new JObject();
			if(ctx.Request.Method == "POST")
			{
				string text = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
				if(text.Trim().Length > 0)
					body = JObject.Parse(text);
			}
			lock(gate)
				answer = Route(ctx.Request.Method + " " + ctx.Request.Path.Value, body, ctx.Request.Query);
		}
		catch(ErrorAnswer e)
		{
			status = e.status;
			answer = new JObject { ["error"] = new JObject { ["httpErrorCode"] = e.status, ["details"] = e.Message } };
		}
		ctx.Response.StatusCode = status;
		ctx.Response.ContentType = "application/json";
		await ctx.Response.WriteAsync(answer.ToString(Newtonsoft.Json.Formatting.None));
	}

	static JObject Route(string request, JObject body, IQueryCollection query)
	{
		switch(request)
		{
		case "POST /game/score/save":
			{
				ScoreEntry s = new ScoreEntry { id = NewId(), game = (string)body["game"], user = (string)body["user"], value = (double)body["score"], createdOn = DateTime.UtcNow };
				scores.Add(s);
				return GameAnswer(s.game, new[] { s });
			}
		case "POST /game/score/byUser":
			{
				string game = (string)body["game"], user = (string)body["user"];
				List<ScoreEntry> found = scores.Where(s => s.game == game && s.user == user).ToList();
				if(found.Count == 0)
					throw new ErrorAnswer(404, "No scores found for user " + user + " in game " + game);
				return GameAnswer(game, found);
			}
		case "POST /game/score/topRankingsByGroup":
			{
				string game = (string)body["game"];
				HashSet<string> users = new HashSet<string>(((JArray)body["users"]).Values<string>());
				IEnumerable<ScoreEntry> top = scores.Where(s => s.game == game && users.Contains(s.user))
					.GroupBy(s => s.user)
					.Select(g => g.OrderByDescending(s => s.value).ThenBy(s => s.createdOn).First())
					.OrderByDescending(s => s.value).ThenBy(s => s.createdOn);
				return GameAnswer(game, top);
			}
		case "POST /game/score/edit":
			{
				string id = (string)body["scoreId"];
				ScoreEntry s = scores.FirstOrDefault(e => e.id == id);
				if(s == null)
					throw new ErrorAnswer(400, "Score id '" + id + "' does not exist");
				s.value = (double)body["score"];
				return GameAnswer(s.game, new[] { s });
			}
		case "POST /storage/insert":
			{
				string json = (string)body["json"];
				string id = NewId();
				List<KeyValuePair<string, string>> docs = Collection(body, true);
				docs.Add(new KeyValuePair<string, string>(id, json));
				return StorageAnswer(body, new[] { docs[docs.Count - 1] });
			}
		case "POST /storage/findByKeyValue":
			{
				string key = (string)body["key"], value = (string)body["value"];
				IEnumerable<KeyValuePair<string, string>> found = Collection(body, false)
					.Where(d => JObject.Parse(d.Value)[key] is JValue v && v.ToString() == value);
				return StorageAnswer(body, found);
			}
		case "POST /storage/delete":
			{
				string id = (string)body["docId"];
				if(Collection(body, false).RemoveAll(d => d.Key == id) == 0)
					throw new ErrorAnswer(404, "Document '" + id + "' not found");
				return Success();
			}
		case "POST /push/storeDeviceToken":
			{
				List<DeviceToken> tokens = ListFor(deviceTokens, (string)body["user"]);
				string token = (string)body["token"];
				tokens.RemoveAll(t => t.token == token);
				tokens.Add(new DeviceToken { token = token, deviceType = (string)body["deviceType"] });
				return Success();
			}
		case "POST /push/deleteDeviceToken":
			{
				string token = (string)body["token"];
				if(ListFor(deviceTokens, (string)body["user"]).RemoveAll(t => t.token == token) == 0)
					throw new ErrorAnswer(404, "Device token not found");
				return Success();
			}
		case "POST /push/sendToUser":
			ListFor(messages, (string)body["user"]).Add((string)body["message"]);
			return Success();
		case "POST /push/sendToAll":
			{
				string message = (string)body["message"];
				foreach(KeyValuePair<string, List<DeviceToken>> kvp in deviceTokens.ToList())
				{
					if(kvp.Value.Count > 0)
						ListFor(messages, kvp.Key).Add(message);
				}
				return Success();
			}
		case "GET /push/user":
			{
				string user = query["user"].ToString();
				return new JObject
				{
					["user"] = user,
					["deviceTokens"] = new JArray(ListFor(deviceTokens, user).Select(t => new JObject { ["token"] = t.token, ["deviceType"] = t.deviceType })),
					["messages"] = new JArray(ListFor(messages, user))
				};
			}
		default:
			throw new ErrorAnswer(404, "No such service: " + request);
		}
	}

	static string NewId()
	{
		return Guid.NewGuid().ToString("N");
	}

	static List<T> ListFor<T>(Dictionary<string, List<T>> byUser, string user)
	{
		if(!byUser.TryGetValue(user, out List<T> list))
			byUser[user] = list = new List<T>();
		return list;
	}

	static List<KeyValuePair<string, string>> Collection(JObject body, bool create)
	{
		string key = (string)body["db"] + "/" + (string)body["collection"];
		if(documents.TryGetValue(key, out List<KeyValuePair<string, string>> docs))
			return docs;
		docs = new List<KeyValuePair<string, string>>();
		if(create)
			documents[key] = docs;
		return docs;
	}

	static JObject GameAnswer(string game, IEnumerable<ScoreEntry> list)
	{
		return new JObject
		{
			["game"] = game,
			["scores"] = new JArray(list.Select(s => new JObject { ["scoreId"] = s.id, ["userName"] = s.user, ["value"] = s.value, ["createdOn"] = s.createdOn.ToString("o") }))
		};
	}

	static JObject StorageAnswer(JObject body, IEnumerable<KeyValuePair<string, string>> docs)
	{
		return new JObject
		{
			["db"] = (string)body["db"],
			["collection"] = (string)body["collection"],
			["documents"] = new JArray(docs.Select(d => new JObject { ["docId"] = d.Key, ["json"] = d.Value }))
		};
	}

	static JObject Success()
	{
		return new JObject { ["success"] = true };
	}
}
