/*
 * Holds references to a road GameObject and its link GameObject; Start and Update do nothing.
 */
using UnityEngine;

public class RoadData : MonoBehaviour {

	public GameObject RoadObject;
	public GameObject Link;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
