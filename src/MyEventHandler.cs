/// <summary>
/// 自定义事件委托
/// </summary>
public delegate void MyEventHandler(object sender, EventArgsData e);
