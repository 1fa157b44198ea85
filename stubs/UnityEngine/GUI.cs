// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIContent, GUISkin, GUIStyle; UnityEngine), written for this game:
// the debug screens' calls draw nothing and no button is ever pressed.
namespace UnityEngine
{
	/// <summary>
	/// GUILayout.Button always returns false here, and Window gives back its rect without ever
	/// calling the window function, unlike Unity, which draws the window and calls that function.
	/// </summary>
	public class GUIContent
	{
		public GUIContent(Texture image) { this.image = image; }
		public Texture image { get; set; }
	}

	public class GUIStyle
	{
		public Vector2 CalcSize(GUIContent content) { return content.image != null ? new Vector2(content.image.width, content.image.height) : Vector2.zero; }
	}

	public class GUISkin
	{
		public GUIStyle label { get; } = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin { get; } = new GUISkin();
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text) { }
		public static void DragWindow() { }
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { return screenRect; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Space(float pixels) { }
	}
}
