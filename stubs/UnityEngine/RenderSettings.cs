// Stand-in for Unity's RenderSettings (UnityEngine), written for this game: keeps the scene's fog and light settings.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static float fogDensity { get; set; } = 0.01f;
		public static Color fogColor { get; set; } = Color.grey;
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Material skybox { get; set; }
	}
}
