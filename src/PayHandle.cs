/// <summary>
/// 支付完成事件
/// </summary>
public delegate void PayHandle(bool pSucceed, object[] pArgs);
