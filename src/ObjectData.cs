/*
 * Holds an id, an ObjectType and one integer parameter on a GameObject.
 */
using UnityEngine;



public class ObjectData : MonoBehaviour
{
	public int objectId;
	public ObjectType objectType;
	public int param;
}
