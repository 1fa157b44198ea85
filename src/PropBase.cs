/*
 * Base prop holding an id, with virtual get and use hooks that only log.
 */
using UnityEngine;

public class PropBase {

	public int PropId;

	public virtual void GetProp()
	{
		Debug.Log("Prop+1");
	}
	public virtual void UseProp()
	{
		Debug.Log("Prop-1");
	}
}
