/*
 * Four arrow directions numbered 1 to 4, so zero names no member.
 */
using UnityEngine;

public enum ArrowDirection
{
    Left = 1,
    Right = 2,
    Top = 3,
    Bottom = 4
}
