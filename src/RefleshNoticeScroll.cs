/// <summary>
/// 刷新公告事件
/// </summary>
public delegate void RefleshNoticeScroll();
