/*
 * Six camera effect codes numbered 1 to 6; zero is unnamed.
 */
using UnityEngine;

public enum CameraEffect
{
	SpeedLine = 1,
	LessTips = 2,
	ScreenBroken = 3,
	Warning = 4,
	Animation = 5,
	CameraShake = 6
}
