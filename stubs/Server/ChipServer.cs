// Stand-in for the game's PHP chip server (hosts chipserver.example and gamestats.example, routed by
// path). Chips per Facebook id, in memory. Every page answers {"Data":[{"token":"N"}]}:
//   GET /teenpatti/insert_user.php?fb_id=X          creates the player with 5000 chips, or gives the stored count
//   GET /teenpatti/update_token.php?fb_id=X&token=N  stores N (creating the player if new)
//   GET /teenpatti/amount.php?fb_id=X               gives the stored count (0 for an unknown player)
// Anything else is 404.
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

public static class ChipServer
{
	public const int NewPlayerChips = 5000;

	static readonly Dictionary<string, int> chips = new Dictionary<string, int>();

	// Forgets every player (for tests that host the server in-process).
	public static void Reset()
	{
		lock(chips)
			chips.Clear();
	}

	public static Task Handle(HttpContext ctx)
	{
		string fbId = ctx.Request.Query["fb_id"].ToString();
		int count;
		lock(chips)
		{
			switch(ctx.Request.Path.Value)
			{
			case "/teenpatti/insert_user.php":
				if(!chips.TryGetValue(fbId, out count))
				{
					count = NewPlayerChips;
					chips[fbId] = count;
				}
				break;
			case "/teenpatti/update_token.php":
				count = int.Parse(ctx.Request.Query["token"].ToString());
				chips[fbId] = count;
				break;
			case "/teenpatti/amount.php":
				chips.TryGetValue(fbId, out count);
				break;
			default:
				ctx.Response.StatusCode = 404;
				return Task.CompletedTask;
			}
		}
		return Answer(ctx, 200, "{\"Data\":[{\"token\":\"" + count + "\"}]}");
	}

	static Task Answer(HttpContext ctx, int status, string json)
	{
		ctx.Response.StatusCode = status;
		ctx.Response.ContentType = "application/json";
		return ctx.Response.WriteAsync(json);
	}
}
