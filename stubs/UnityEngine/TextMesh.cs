// Stand-in for Unity's TextMesh and RectTransform (UnityEngine), written for this game: state only.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class RectTransform : Transform
	{
	}
}
