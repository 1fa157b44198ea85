// Stand-in for EasyTouch's Gesture, written for this game: what a touch event reports.
using UnityEngine;

public class Gesture
{
	public GameObject pickObject;
	public Vector2 deltaPosition;
}
