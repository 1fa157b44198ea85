// Stand-in for EasyTouch, written for this game: the touch events the game listens to (no touches happen here, so none is raised).
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
	public delegate void SimpleTapHandler(Gesture gesture);
	public delegate void DragStartHandler(Gesture gesture);
	public delegate void DragHandler(Gesture gesture);
	public delegate void DragEndHandler(Gesture gesture);

	public static event SimpleTapHandler On_SimpleTap;
	public static event DragStartHandler On_DragStart;
	public static event DragHandler On_Drag;
	public static event DragEndHandler On_DragEnd;
}
