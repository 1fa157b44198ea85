// Stand-in for Unity's Screen (UnityEngine), written for this game: a fixed 1136x640 screen.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1136; } }
		public static int height { get { return 640; } }
		public static int sleepTimeout { get; set; }
	}
}
