// Stand-in for Unity's Random (UnityEngine), written for this game: random numbers from one System.Random.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random s_Random = new System.Random();

		// int: max is exclusive; float: both ends inclusive.
		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
		public static float value { get { return (float)s_Random.NextDouble(); } }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}
}
