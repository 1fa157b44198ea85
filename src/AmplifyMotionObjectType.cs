/*
 * Lists motion object kinds: none, solid, skinned and cloth.
 */
using UnityEngine;

internal enum AmplifyMotionObjectType
{
    None,
    Solid,
    Skinned,
    Cloth
}
