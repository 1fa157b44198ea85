using UnityEngine;

public enum MissileLockType
{
    /// <summary>
    /// free is 0 and is the default.
    /// </summary>
    free = 0, //自由
    npc = 1,  //锁定npc
    player =2,//锁定玩家
}
