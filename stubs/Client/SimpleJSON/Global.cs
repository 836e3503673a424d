// Stand-in for the global SimpleJSON namespace the game also uses (FBHandler, MultiPlayerController):
// JObject.Parse and JSONClass, the same nodes as the AppWarp SDK's copy in JSONNode.cs.
namespace SimpleJSON
{
	public class JSONClass : com.shephertz.app42.gaming.multiplayer.client.SimpleJSON.JSONClass
	{
	}

	public static class JObject
	{
		public static com.shephertz.app42.gaming.multiplayer.client.SimpleJSON.JSONNode Parse(string text)
		{
			return com.shephertz.app42.gaming.multiplayer.client.SimpleJSON.JSON.Parse(text);
		}
	}
}
