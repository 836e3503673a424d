// Stand-in for Unity's built-in components the scene uses: AudioSource (a volume and Play, silent)
// and BoxCollider (whether it takes touches: enabled).
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;

		public void Play()
		{
		}
	}

	public class BoxCollider : Component
	{
		public bool enabled { get; set; } = true;
	}
}
