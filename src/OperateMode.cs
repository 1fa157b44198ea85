/*
 * Hand mode in which LeftHand is 0, so it is the default.
 */
using UnityEngine;

public enum OperateMode
{
    RightHand = 1,
    LeftHand = 0
}
