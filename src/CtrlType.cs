/*
 * Four value kinds: Bool, Int, Float and Trigger, numbered 0 to 3.
 */
using UnityEngine;

public enum CtrlType
{
    Bool = 0,
    Int = 1,
    Float = 2,
    Trigger = 3
}
