/*
 * Toggles an indicator dot between its Up and Down child objects, so that exactly one of them is
 * active.
 */
using UnityEngine;

public class PointBehavior : MonoBehaviour {
	public GameObject Up;
	public GameObject Down;

	public void ShowUp(){
		Up.SetActive (true);
		Down.SetActive (false);
	}
	
	public void ShowDown(){
		Up.SetActive (false);
		Down.SetActive (true);
	}
}
