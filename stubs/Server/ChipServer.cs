// Placeholder, replaced by its own part of the stand-in server.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

public static class ChipServer
{
	public static Task Handle(HttpContext ctx) { ctx.Response.StatusCode = 501; return Task.CompletedTask; }
}
