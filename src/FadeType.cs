/*
 * Fade direction: fade in (0, the default) or fade out (1).
 */
using UnityEngine;

public enum FadeType {
	FadeIn,
	FadeOut
}
