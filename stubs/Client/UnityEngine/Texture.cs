// Stand-in for Unity's Texture and Texture2D: a picture's size (read from a PNG header when made
// from downloaded bytes) and its bytes; nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }

		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		internal readonly byte[] bytes;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		internal Texture2D(byte[] bytes)
		{
			this.bytes = bytes;
			if(bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == (byte)'P' && bytes[2] == (byte)'N' && bytes[3] == (byte)'G')
			{
				width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
				height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
			}
		}
	}
}
