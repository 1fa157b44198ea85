// Stand-in for Camera Path 3's CameraPath, written for this game: a path whose points are its child transforms, in order.
using UnityEngine;

public class CameraPath : MonoBehaviour
{
	internal Vector3[] GetPoints()
	{
		Vector3[] points = new Vector3[transform.childCount];
		for (int i = 0; i < points.Length; i++) points[i] = transform.GetChild(i).position;
		return points;
	}
}
