// Stand-in for the App42 SDK's scoreboard service and its Game/Score results.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	public class ScoreBoardService
	{
		// OnSuccess gets a Game holding the new score.
		public void SaveUserScore(string gameName, string userName, double gameScore, App42CallBack callBack)
		{
			App42Http.Post("/game/score/save", new JObject { ["game"] = gameName, ["user"] = userName, ["score"] = gameScore }, Game.Parse, callBack);
		}

		// OnSuccess gets a Game with the user's scores; OnException an App42NotFoundException when there are none.
		public void GetScoresByUser(string gameName, string userName, App42CallBack callBack)
		{
			App42Http.Post("/game/score/byUser", new JObject { ["game"] = gameName, ["user"] = userName }, Game.Parse, callBack);
		}

		// OnSuccess gets a Game with the top score of each listed user that has one, high to low.
		public void GetTopRankingsByGroup(string gameName, IList<string> userList, App42CallBack callBack)
		{
			App42Http.Post("/game/score/topRankingsByGroup", new JObject { ["game"] = gameName, ["users"] = new JArray(userList.ToArray()) }, Game.Parse, callBack);
		}

		// OnSuccess gets a Game holding the edited score.
		public void EditScoreValueById(string scoreId, double gameScore, App42CallBack callBack)
		{
			App42Http.Post("/game/score/edit", new JObject { ["scoreId"] = scoreId, ["score"] = gameScore }, Game.Parse, callBack);
		}
	}

	public class Game : App42Response
	{
		readonly IList<Score> scoreList;

		Game(string text, IList<Score> scoreList) : base(text)
		{
			this.scoreList = scoreList;
		}

		internal static object Parse(JObject json, string text)
		{
			return new Game(text, json["scores"].Select(s => new Score((string)s["userName"], (double)s["value"], (string)s["scoreId"])).ToList());
		}

		public IList<Score> GetScoreList()
		{
			return scoreList;
		}
	}

	public class Score
	{
		readonly string userName, scoreId;
		readonly double value;

		internal Score(string userName, double value, string scoreId)
		{
			this.userName = userName;
			this.value = value;
			this.scoreId = scoreId;
		}

		public string GetUserName()
		{
			return userName;
		}

		public double GetValue()
		{
			return value;
		}

		public string GetScoreId()
		{
			return scoreId;
		}
	}
}
