/*
 * Prop that stores its id and only logs a message when it is obtained.
 */
using UnityEngine;

public class CarProp : PropBase {
	
	public CarProp(int pPropId)
	{
		this.PropId = pPropId;
	}
	public override void GetProp()
	{
		Debug.Log("Get a new Car");
	}
}
