/*
 * A special type with only one member, Null, equal to zero.
 */
using UnityEngine;

public enum SpecialType
{
    Null = 0
}
