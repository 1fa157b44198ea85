/*
 * Move types Normal 0 and Special 2; value 1 has no name.
 */
using UnityEngine;

public enum SecionMoveType
{
    Normal = 0,
    Special = 2
}
