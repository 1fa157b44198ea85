// Stand-in for Unity's Input (UnityEngine), written for this game: no keyboard, mouse or touches here, so nothing is ever pressed but the taps and keys that a test's call makes.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Held.Contains(key) && !s_Before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Before.Contains(key) && !s_Held.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Tapping; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Tapping; }

		// A tap of the left button (down and up) during the next frame; only a test's own call makes one.
		public static void Tap() { s_Tap = true; }
		// A key held from the next frame on, until it is let go; only a test's own call holds one.
		public static void Hold(KeyCode key) { s_Hold.Add(key); }
		public static void LetGo(KeyCode key) { s_Hold.Remove(key); }
		static bool s_Tap, s_Tapping;
		static HashSet<KeyCode> s_Hold = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Before = new HashSet<KeyCode>();
		internal static void NextFrame() { s_Tapping = s_Tap; s_Tap = false; s_Before = s_Held; s_Held = new HashSet<KeyCode>(s_Hold); }
	}
}
