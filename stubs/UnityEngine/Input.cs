// Stand-in for Unity's Input (UnityEngine), written for this game: no keyboard, mouse or touches here, so nothing is ever pressed but the taps that a test's call makes.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Tapping; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Tapping; }

		// A tap of the left button (down and up) during the next frame; only a test's own call makes one.
		public static void Tap() { s_Tap = true; }
		static bool s_Tap, s_Tapping;
		internal static void NextFrame() { s_Tapping = s_Tap; s_Tap = false; }
	}
}
