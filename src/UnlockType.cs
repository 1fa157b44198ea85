using UnityEngine;

/// <summary>
/// Starts at 1; the two Lock values unlock with no condition.
/// </summary>
public enum UnlockType
{
    ByZhanLi = 1,   //战力解锁
    ByGK = 2,       //关卡解锁
    LockTips = 3,   //锁定但无条件解锁--用于几个引导界面下的lock菜单，只提示，不跳转，也不进入
    LockJump = 4    //锁定但无条件解锁--用于几个引导界面下的lock菜单，可选用hard解锁
}
