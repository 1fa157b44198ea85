/// <summary>
/// A callback that takes an object array of parameters.
/// </summary>
public delegate void TimeBackHandle(object[] pParams);
