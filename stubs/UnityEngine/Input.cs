// Stand-in for Unity's Input (UnityEngine), written for this game: no keyboard, mouse or touches here, so nothing is ever pressed.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}
}
