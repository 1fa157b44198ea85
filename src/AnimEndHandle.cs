/*
 * A callback with no arguments or result, named for an animation's end.
 */
using UnityEngine;

public delegate void AnimEndHandle();
