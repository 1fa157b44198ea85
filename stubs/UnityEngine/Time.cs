// Stand-in for Unity's Time (UnityEngine), written for this game: game time advanced by the frame loop's fixed step.
namespace UnityEngine
{
	public sealed class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float unscaledDeltaTime { get; private set; }

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
	}
}
