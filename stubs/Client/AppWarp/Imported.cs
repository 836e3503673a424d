// Stand-in for two AppWarp SDK namespaces the game only imports (.command and .message): an empty
// marker type each, so the namespace exists in the stand-in library and the using lines compile.
namespace com.shephertz.app42.gaming.multiplayer.client.command
{
	public static class CommandNamespace
	{
	}
}

namespace com.shephertz.app42.gaming.multiplayer.client.message
{
	public static class MessageNamespace
	{
	}
}
