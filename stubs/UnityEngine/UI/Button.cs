// Stand-in for Unity's UI Button, Selectable, Graphic and Image (UnityEngine.UI), written for this game: state and the click callbacks.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Image : Graphic
	{
	}

	public class Selectable : MonoBehaviour
	{
		[SerializeField] Image m_Image;

		public Image image { get { return m_Image; } set { m_Image = value; } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}
