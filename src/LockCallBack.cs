/// <summary>
/// A callback that takes any number of object arguments through params.
/// </summary>
public delegate void LockCallBack(params object[] args);
