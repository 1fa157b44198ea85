// Stand-in for Unity's PointerEventData and IDragHandler (UnityEngine.EventSystems), written for this game: what a drag carries.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 delta { get; set; }
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}
