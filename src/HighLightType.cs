using UnityEngine;

public enum HighLightType
{
    /// <summary>
    /// Arrow is 0 and is the default.
    /// </summary>
    Arrow,      //黄色箭头
    Outline     //黄色光圈
}
