// Stand-in for Unity's Handheld and Unity 3's iPhoneUtils (UnityEngine), written for this game: no phone here, so movies and vibration are only logged.
namespace UnityEngine
{
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("Handheld.PlayFullScreenMovie: " + path + " (no movie player here)");
			return false;
		}

		public static void Vibrate() { Debug.Log("Handheld.Vibrate (no vibrator here)"); }
	}

	public static class iPhoneUtils
	{
		public static void PlayMovie(string path, Color bgColor) { Debug.Log("iPhoneUtils.PlayMovie: " + path + " (no movie player here)"); }
	}
}
