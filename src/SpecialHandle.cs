/*
 * Two parameterless callbacks with no result, one for end and one for start.
 */
using UnityEngine;

public delegate void EndSpecialHandle();
public delegate void StartSpecialHandle();
