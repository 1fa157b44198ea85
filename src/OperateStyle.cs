/*
 * Base for input schemes that report a direction, and whether it is held, through onPressed.
 */
using System;
using UnityEngine;

public abstract class OperateStyle : MonoBehaviour
{
    /// <param name="value">是否在按着</param>
    public Action<MoveType, bool> onPressed;
    
    protected virtual void Awake() { }
    protected virtual void Start() { }
}
