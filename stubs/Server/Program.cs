// Stand-in for every server the game talks to: the connectivity probe (google.com), the chip server,
// profile pictures (graph.facebook.com), App42 and AppWarp. One process on 127.0.0.1, state in memory,
// a log line per request. The game's fixed URLs reach it through the standard http_proxy variable,
// so requests arrive in proxy form and are routed by their Host.
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class StandInServer
{
	// A 1x1 blank PNG: the placeholder for every profile picture.
	static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

	public static WebApplication Start(int port)
	{
		WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
		builder.Logging.ClearProviders();
		builder.WebHost.UseUrls("http://127.0.0.1:" + port);
		WebApplication app = builder.Build();
		app.Run(Handle);
		app.StartAsync().Wait();
		return app;
	}

	static async Task Handle(HttpContext ctx)
	{
		string host = ctx.Request.Host.Host;
		Console.WriteLine("[server] " + ctx.Request.Method + " " + host + ctx.Request.Path + ctx.Request.QueryString);
		switch(host)
		{
		case "google.com":
			await ctx.Response.WriteAsync("ok");
			break;
		case "graph.facebook.com":
			ctx.Response.ContentType = "image/png";
			await ctx.Response.Body.WriteAsync(blankPng);
			break;
		case "chipserver.example":
		case "gamestats.example":
			await ChipServer.Handle(ctx);
			break;
		case "app42.example":
			await App42Server.Handle(ctx);
			break;
		case "appwarp.example":
			await AppWarpServer.Handle(ctx);
			break;
		default:
			ctx.Response.StatusCode = 404;
			break;
		}
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
		WebApplication app = Start(port);
		Console.WriteLine("[server] listening on 127.0.0.1:" + port);
		app.WaitForShutdownAsync().Wait();
	}
}
