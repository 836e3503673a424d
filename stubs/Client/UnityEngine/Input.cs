// Stand-in for Unity's Input and KeyCode, and for the IMGUI calls the scripts make (GUI.Button,
// GUI.color, GUI.contentColor): keys and buttons are pressed by the host through Engine.PressKey and
// Engine.PressButton and count during the next frame.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.KeyDown(key);
		}
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;

		public static Color contentColor { get; set; } = Color.white;

		// True in the OnGUI of the frame after the host pressed this label (nothing is drawn).
		public static bool Button(Rect position, string text)
		{
			return Engine.ButtonDown(text);
		}
	}
}
