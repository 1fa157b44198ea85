// Stand-in for Unity's StaticBatchingUtility (UnityEngine), written for this game: batching is a rendering matter, so it does nothing.
namespace UnityEngine
{
	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
	}
}
