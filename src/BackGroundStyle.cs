/*
 * Two background styles, long (1) and short (2); zero is unnamed.
 */
using UnityEngine;

public enum BackGroundStyle
{
    Style_Long = 1,
    Style_Short = 2
}
