// Stand-in for Unity's Texture and Texture2D: a downloaded picture; nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}
}
