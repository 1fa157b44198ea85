using UnityEngine;

public enum RoamType
{
    /// <summary>
    /// Manual is 0; Auto is implicit 1.
    /// </summary>
    Manual = 0, //手动
    Auto    //自动
}
