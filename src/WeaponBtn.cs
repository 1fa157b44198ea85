/*
 * Holds an inspector-set Index for a weapon button.
 */
using UnityEngine;

public class WeaponBtn : MonoBehaviour {
	public int Index;
}
