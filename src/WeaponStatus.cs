using UnityEngine;

/// <summary>
/// Value type; Unlock is false and Lev is 0 by default.
/// </summary>
public struct WeaponStatus
{
    #region 属性
    /// <summary>
    /// 等级
    /// </summary>
    public int Lev;

    /// <summary>
    /// 武器名称Id
    /// </summary>
    public int NameId;

    /// <summary>
    /// 图片Id
    /// </summary>
    public int ImageId;

    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool Unlock;
    #endregion
}
