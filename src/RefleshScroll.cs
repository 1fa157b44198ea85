/// <summary>
/// 刷新事件
/// </summary>
public delegate void RefleshScroll();
