 /// <summary>
 /// 死亡状态
 /// </summary>
 public enum DieStatus
{
    /// <summary>
    /// Null is 0 and is the default.
    /// </summary>
    Null,
    Invite, //邀请
    Relay,  //接力
    Sprint,   //尽力一搏,
    Revive //使用金币复活
};
